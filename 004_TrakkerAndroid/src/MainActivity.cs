using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using DataControl.Settings;


namespace TrakkerAndroid
{
    /// <summary>
    /// Main menu screen. If no stored settings row has a user name, the settings screen is opened
    /// straight away.
    /// </summary>
    [Activity(Label = "TrakkerAndroid", MainLauncher = true, Theme="@style/Theme.StandardWhite")]
    public class MainActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.Main);

            ImageButton btnExit = FindViewById<ImageButton>(Resource.Id.main_btnExit);
            btnExit.Click += HandleClickbtnExit;
            Button btnSync = FindViewById<Button>(Resource.Id.main_btnSyncNow);
            btnSync.Click += HandleClickbtnSync;
            ImageButton btnReports = FindViewById<ImageButton>(Resource.Id.main_btnReports);
            btnReports.Click += HandleClickbtnReports;
            ImageButton btnMaintenance = FindViewById<ImageButton>(Resource.Id.main_btnMaintenance);
            btnMaintenance.Click += HandleClickbtnMaintenance;
            ImageButton btnReps = FindViewById<ImageButton>(Resource.Id.main_btnSalesReps);
            btnReps.Click += HandleClickbtnSalesRep;
            ImageButton btnCustomer = FindViewById<ImageButton>(Resource.Id.main_btnCustomers);
            btnCustomer.Click += HandleClickbtnCustomer;

            // Only the first stored settings row is used; an empty store gives a blank Data whose
            // UserName is checked below.
            IList<DataControl.Settings.Config.Data> oSettings = DataControl.Settings.Config.Manager.GetDatas();
            DataControl.Settings.Config.Data oSetting;
            if (oSettings.Count < 1)
            {
                oSetting = new DataControl.Settings.Config.Data();
            }
            else
            {
                oSetting = oSettings[0];
            }

            // A missing or whitespace-only user name counts as not set up, so the settings screen
            // is pushed on top of this one.
            if (oSetting.UserName == null || oSetting.UserName.Trim() == "")
            {
                HandleClickbtnMaintenance(null, null);
            }

        }

        private void HandleClickbtnSync(object sender, EventArgs e)
        {
            try
            {
                // The app version string is passed with every sync; an error thrown by the sync
                // is shown in a message and the screen stays as it is.
                BusinessLogicCustom.BusinessLogic.SyncNow(GlobalVariables.VersionNumber);
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, "Sync failed: " + ex.Message, ToastLength.Long).Show();
            }
        }

        private void HandleClickbtnSalesRep(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the grid screen on the form definition named "h_Customers"; no "Dataid" extra is
        /// sent, so the grid keeps its default id of -1.
        /// </summary>
        private void HandleClickbtnCustomer(object sender, EventArgs e)
        {
            Intent intent; //Structure that encapsulates the idea of a “Intent” to do something.
            intent = new Intent(this, typeof(TabGridActivity));
            intent.PutExtra("FormName", "h_Customers");
            StartActivity(intent);
        }

        private void HandleClickbtnMaintenance(object sender, EventArgs e)
        {
            Intent intent; //Structure that encapsulates the idea of a “Intent” to do something.
            intent = new Intent(this, typeof(CommSettingsActivity));

            StartActivity(intent);

        }

        private void HandleClickbtnReports(object sender, EventArgs e)
        {
            Intent intent; //Structure that encapsulates the idea of a “Intent” to do something.
            intent = new Intent(this, typeof(ReportsActivity));
            StartActivity(intent);
        }

        /// <summary>
        /// Finish alone would only close this activity; Environment.Exit ends the whole process,
        /// including any screens below it.
        /// </summary>
        private void HandleClickbtnExit(object sender, EventArgs e)
        {
            Finish();
            Environment.Exit(0);
        }


    }
}
