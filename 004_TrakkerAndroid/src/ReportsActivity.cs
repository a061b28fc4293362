/*
 * Reports menu: the settings button opens CommSettingsActivity and the sales-rep totals button
 * opens ReportQueryActivity. On start it reads the first stored settings record, or a new empty
 * one when none exists, and when the user name is null or blank it opens the settings screen
 * straight away on top of this menu.
 */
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
    [Activity(Label = "ReportsActivity", Theme="@style/Theme.StandardWhite")]
    public class ReportsActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Reports);

            ImageButton btnMaintenance = FindViewById<ImageButton>(Resource.Id.reports_btnSettings);
            btnMaintenance.Click += HandleClickbtnMaintenance;

            Button btnReports = FindViewById<Button>(Resource.Id.reports_btnManagementSaleRepTotalsReport);
            btnReports.Click += HandleClickbtnManagementSaleRepTotalsReport;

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

            // Trim makes a name of only spaces count as missing too.
            if (oSetting.UserName == null || oSetting.UserName.Trim() == "")
            {
                // The handler is called directly with null sender and args; it uses neither, so it
                // just starts the settings screen.
                HandleClickbtnMaintenance(null, null);
            }
        }

        private void HandleClickbtnManagementSaleRepTotalsReport(object sender, EventArgs e)
        {
            Intent intent; //Structure that encapsulates the idea of a “Intent” to do something.
            intent = new Intent(this, typeof(ReportQueryActivity));
            StartActivity(intent);

        }

        /// <summary>
        /// Returning from the settings screen does not rerun this check, since OnCreate is not
        /// called again.
        /// </summary>
        private void HandleClickbtnMaintenance(object sender, EventArgs e)
        {
            Intent intent; //Structure that encapsulates the idea of a “Intent” to do something.
            intent = new Intent(this, typeof(CommSettingsActivity));

            StartActivity(intent);
        }

    }
}
