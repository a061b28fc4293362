/*
 * Edits and stores the single connection-settings record. OnCreate loads the first stored record,
 * or builds a new one with built-in addresses, ports and service names when none exists, and
 * copies its fields into the text boxes. The save handler writes the text back into that same
 * record object, picks the business-logic service name by comparing ports, saves through
 * Manager.SaveData and closes the screen. Both methods share c_Setting, so what is saved is the
 * record OnCreate loaded or created.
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
    [Activity(Label = "CommSettingsActivity", MainLauncher = false, Theme="@style/Theme.StandardWhite")]
    public class CommSettingsActivity : Activity
    {
        private EditText c_txtUserName;
        private EditText c_txtPassword;
        private EditText c_txtURL;
        private EditText c_txtURLSecond;
        private EditText c_txtBLPort;
        private EditText c_txtLastPull;

        /// <summary>
        /// Set in OnCreate and edited in place by the save handler; it holds the same reference
        /// taken from the settings list when a record exists.
        /// </summary>
        private DataControl.Settings.Config.Data c_Setting;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.CommSettings);

            IList<DataControl.Settings.Config.Data> oSettings = DataControl.Settings.Config.Manager.GetDatas();
            // Only the first stored record is ever read, even if more exist.
            if (oSettings.Count < 1)
            {
                c_Setting = new DataControl.Settings.Config.Data();
                // The blank checks keep any URL the new record already carries and fill in a
                // built-in one only when it is null or empty.
                if (c_Setting.URLMain == null || c_Setting.URLMain == "")
                {
                    c_Setting.URLMain = "http://192.168.1.152";
                }

                if (c_Setting.URLSecondary == null || c_Setting.URLSecondary == "" )
                {
                    c_Setting.URLSecondary = "http://www.sync-host.example";
                }
                // Ports and service names, unlike the URLs, are set on a new record without
                // checking what it already holds.
                c_Setting.BLWSPort = 32325;
                c_Setting.SyncWSPort = 32323;

                c_Setting.SyncWSName = "Synchronize.asmx";

                c_Setting.BLWSName = "BusinessLogicWS.asmx";

            }
            else
            {
                c_Setting = oSettings[0];
            }
            
            c_txtURL = (EditText)FindViewById(Resource.Id.CommSettings_txtURLPrimary);
            c_txtURL.Text = c_Setting.URLMain;
            
            c_txtURLSecond = (EditText)FindViewById(Resource.Id.CommSettings_txtURLSecondary);
            c_txtURLSecond.Text = c_Setting.URLSecondary;
            
            c_txtUserName = (EditText)FindViewById(Resource.Id.CommSettings_txtUserName);
            c_txtUserName.Text = c_Setting.UserName;
            
            c_txtPassword = (EditText)FindViewById(Resource.Id.CommSettings_txtPassword);
            c_txtPassword.Text = c_Setting.Password;

            c_txtBLPort = (EditText)FindViewById(Resource.Id.CommSettings_txtBLPort);
            // Only the business-logic port is shown; SyncWSPort has no text box, yet the save
            // handler compares against it.
            c_txtBLPort.Text = c_Setting.BLWSPort.ToString();

            c_txtLastPull = (EditText)FindViewById(Resource.Id.CommSettings_txtLastPull);
            // ToString here and DateTime.Parse on save both follow the device culture, so the
            // shown text normally parses back.
            c_txtLastPull.Text = c_Setting.LastPull.ToString();


            Button btnSave = (Button)  FindViewById(Resource.Id.CommSettings_btnSave);
            btnSave.Click += HandleClickbtnSave;

        }

        /// <summary>
        /// URLs, user name and password are copied onto c_Setting before the port check, so an
        /// invalid port leaves them changed in memory but not saved.
        /// </summary>
        private void HandleClickbtnSave(object sender, EventArgs e)
        {
            c_Setting.URLMain = c_txtURL.Text;
            c_Setting.URLSecondary = c_txtURLSecond.Text;

            c_Setting.UserName = c_txtUserName.Text;
            c_Setting.Password = c_txtPassword.Text;
            // An empty or non-numeric port is not saved: a message says so and the screen stays
            // open, so the port can be corrected.
            try
            {
                c_Setting.BLWSPort = int.Parse(c_txtBLPort.Text);
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, "Invalid port: " + c_txtBLPort.Text, ToastLength.Long).Show();
                return;
            }

            // Equal ports put the business-logic service under a longer path on the sync host; for
            // example BLWSPort 32323 against SyncWSPort 32323 gives the longer name, while 32325
            // gives the plain one.
            if (c_Setting.BLWSPort == c_Setting.SyncWSPort)
            {
                c_Setting.BLWSName = "JobTrakker/BusinessLogicWS.asmx";
            }
            else
            {
                c_Setting.BLWSName = "BusinessLogicWS.asmx";
            }

            // An unparsable last-pull value does not block the save; it is replaced by a fixed
            // fallback date.
            try
            {
                c_Setting.LastPull = DateTime.Parse(c_txtLastPull.Text);
            }
            catch (Exception ex)
            {
                c_Setting.LastPull = DateTime.Parse("1/1/2006");
            }

            // After saving, Finish returns to whichever screen opened this one.
            DataControl.Settings.Config.Manager.SaveData(c_Setting);

            Finish();
        }

    }
}
