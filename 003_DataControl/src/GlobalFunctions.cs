/*
 * Holds process-wide values read once from the first Config settings row, builds string keys from
 * them, and hands out running numbers per transaction type, stored as TransactionCounters rows.
 * The static constructor runs before any member is first used. When no settings row exists at that
 * moment, CompanyCode, UserName and the rest stay empty or zero and are never reloaded; only
 * TimeZoneDifference has a setter. getNextInt and setNextInt share GetSetNextInt, which reads and
 * rewrites one counter row.
 */
using System;
using System.Collections.Generic;

namespace DataControl
{
    public class GlobalFunctions
    {
        private static int c_intGUIDs = 0;
        private static string c_strCompanyCode = "";
        private static string c_strUserName = "";
        private static string c_strMachineName = "";
        private static string c_strCompanyGUIDs = "";
        private static string c_strRemoteSyncGUIDs = "";
        private static int c_intTimeZoneDiff = 0;

        static GlobalFunctions()
        {
            var settings = DataControl.Settings.Config.Manager.GetDatas();
            if (settings.Count > 0)
            {
                // The code always ends with an underscore; for example, CompanyGUID "G" and
                // LocationCode "L1" give "GL1_", which getNextGUIDs then puts at the front of
                // every key.
                c_strCompanyCode = settings[0].CompanyGUID + settings[0].LocationCode + "_";
                c_strMachineName = settings[0].LocationName;
                c_strUserName = settings[0].UserName;
                // RemoteSyncGUIDs takes the CompanyCode setting, not the CompanyCode property
                // built above.
                c_strRemoteSyncGUIDs = settings[0].CompanyCode;
                c_strCompanyGUIDs = settings[0].CompanyGUID;
                try
                {
                    c_intTimeZoneDiff = settings[0].TimeZoneDifference;
                }
                catch
                {
                    c_intTimeZoneDiff = 0;
                }
            }
        }

        public static event EventHandler OnTodaysAppointmentChanged;
        public static void TodaysApptChanged()
        {
            try 
            {
                // With no subscribers the event field is null and the call throws; the empty catch
                // swallows that. It also swallows any handler's exception, which stops the
                // handlers after it.
                OnTodaysAppointmentChanged(new object(), new EventArgs()); 
            }
            catch { }
        }

        /// <summary>
        /// Keys are prefix + short date + milliseconds since midnight + a four-digit counter
        /// cycling 1..9999 then 0, so two keys made in the same millisecond still differ until the
        /// counter wraps.
        /// </summary>
        public static string getNextGUIDs()
        {
            if (c_intGUIDs < 9999)
            {
                c_intGUIDs = c_intGUIDs + 1;
            }
            else
            {
                c_intGUIDs = 0;
            }
            // TotalMilliseconds is a double and may print with a fractional part, and the short
            // date follows the current culture, so key length and separators vary.
            return DataControl.GlobalFunctions.CompanyCode + DateTime.Now.ToShortDateString() + DateTime.Now.TimeOfDay.TotalMilliseconds.ToString() + c_intGUIDs.ToString("0000");
        }

        public static string CompanyCode
        {
            get { return c_strCompanyCode; }
        }

        public static string UserName
        {
            get { return c_strUserName; }
        }

        public static string MachineName
        {
            get
            {
                return c_strMachineName;
            }
        }

        public static int TimeZoneDifference
        {
            get { return c_intTimeZoneDiff; }
            set { c_intTimeZoneDiff = value; }
        }

        public static string RemoteSyncGUIDs
        {
            get
            {
                try
                {
                    return c_strRemoteSyncGUIDs;
                }
                catch (Exception) { return ""; }
            }
        }

        public static string CompanyGUIDs
        {
            get
            {
                try
                {
                    return c_strCompanyGUIDs;
                }
                catch (Exception) { return ""; }
            }
        }

        public static void setNextInt(string strTransType, int NextInt)
        {
            GetSetNextInt(strTransType, NextInt);
        }

        public static int getNextInt(string strTransType)
        {
            return GetSetNextInt(strTransType, -1);
        }

        /// <summary>
        /// getNextInt passes -1 and setNextInt passes its value. For getNextInt, the first call for
        /// a type finds no row, stores 1001 and returns 1000. Later calls return the stored number
        /// and store it plus one, giving 1001, 1002 and so on. The lookup runs outside the try, so
        /// its errors reach the caller.
        /// </summary>
        private static int GetSetNextInt(string strTransType, int AssignNextInt)
        {
            int intNextInt = 0;

            IList<DataControl.Settings.TransactionCounters.Data> dbDatas = DataControl.Settings.TransactionCounters.Manager.GetDatas("TransactionType", strTransType, "");
            try
            {
                if (dbDatas == null || dbDatas.Count == 0)
                {
                    if (AssignNextInt < 0)
                    {
                        AssignNextInt = 1001;
                    }

                    DataControl.Settings.TransactionCounters.Manager.SaveData(new DataControl.Settings.TransactionCounters.Data { TransactionType = strTransType, Description = strTransType, NextNumber = AssignNextInt });
                    return AssignNextInt - 1;
                }
                else
                {
                    intNextInt = dbDatas[0].NextNumber;
                    int intInitial = intNextInt + 1;

                    // A value of zero or more from setNextInt is stored as is, and the old number
                    // is returned. A negative value acts like getNextInt, in this branch and in
                    // the no-row branch.
                    if (AssignNextInt > -1)
                    {
                        intInitial = AssignNextInt;
                    }

                    dbDatas[0].NextNumber = intInitial;

                    // If saving throws, the empty catch hides it and the number already read is
                    // still returned. If reading the row fails first, zero is returned.
                    DataControl.Settings.TransactionCounters.Manager.SaveData(dbDatas[0]);
                }
            }
            catch (Exception) { }

            return intNextInt;
        }
    }
}
