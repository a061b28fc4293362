/*
 * Holds the user name and password that outgoing business-logic requests carry, taken from the
 * first record the settings manager returns. The static constructor loads them once, and the
 * UserName getter reloads them whenever the cached name is null or empty. A setter's value
 * therefore lasts only until the next reload.
 */
using System;


using DataControl;
using DataControl.Settings.Config;
using System.Collections.Generic;

namespace WebServiceLogic
{
    public class GlobalVariables
    {
        private static string c_strUserName = "";
        private static string c_strPassword = "";
        static GlobalVariables()
        {
            loadSettings();
        }
        private static void loadSettings()
        {

            Data data;
            IList<Data> list = Manager.GetDatas();
            // With no stored record, a new Data object is used, so both credentials become
            // whatever its constructor leaves in those fields.
            if (list.Count < 1)
                data = new Data();
            else
                data = list[0];

            c_strUserName = data.UserName;
            c_strPassword = data.Password;

        }

        public static string UserName
        {
            get
            {
                if ((c_strUserName == null) || (c_strUserName == ""))
                {
                    loadSettings();
                }
                return c_strUserName;
            }
            set
            {
                c_strUserName = value;
            }
        }
        public static string Password
        {
            get
            {
                if ((c_strUserName == null) || (c_strUserName == ""))
                {
                    loadSettings();
                }
                return c_strPassword;
            }
            set
            {
                c_strPassword = value;
            }
        }
    }
}
