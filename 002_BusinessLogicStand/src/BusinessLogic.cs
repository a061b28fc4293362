/*
 * Routes the app's data and sync requests either to remote service calls through WebServiceLogic
 * or to local tables through the DataControl managers. getDS retries once on an alternate service
 * address. retrieveDatabaseDSbase picks a local table by name. SyncNow runs a sync and then copies
 * the stored last-pull time into GlobalVariables.LastSync, which other code reads.
 */
using System;
using System.Collections.Generic;
using DataControl;
using System.Collections;
using System.Data;
using BusinessLogicStand.Function;

namespace BusinessLogicStand
{
	public class BusinessLogic
	{

        public DataSet getDS(string p_strXML)
        {
            try
            {
                // Any exception from the first call switches the service to its alternate address
                // and retries once; an exception from the retry is not caught and reaches the
                // caller.
                return WebServiceLogic.ServiceCalls.getDS(p_strXML);
            }
            catch (Exception ex)
            {
                WebServiceLogic.ServiceCalls.useAlternateURL();
                return WebServiceLogic.ServiceCalls.getDS(p_strXML);
            }
        }

        protected static DataSet retrieveDatabaseDSbase(string DataName)
        {
            return retrieveDatabaseDSbase(DataName, "", "", "");
        }

        public static string UpdateDS(string p_strFormName, string p_strParentGUIDs, string p_strXML, ref DataSet p_ds)
        {
            return WebServiceLogic.ServiceCalls.UpdateDS(p_strFormName, p_strParentGUIDs, p_strXML, ref p_ds);
        }

        protected static DataSet retrieveDatabaseDSbase(string DataName, string strField, string strValue, string strOrderBy)
        {

            // The name is upper-cased first, so "Customers" and "CUSTOMERS" take the same branch;
            // a null name throws before any branch is chosen.
            switch (DataName.ToUpper())
            {
                case "SINGLECUSTOMER":
                    return DataControl.Data.Customer.Manager.GetDS(strField, strValue, strOrderBy);

                case "CUSTOMERS":
                    // The caller's order argument is ignored here; the customer list is always
                    // sorted by Name.
                    return DataControl.Data.Customer.Manager.GetDS(strField, strValue, "Name");

                case "FORM":
                    return DataControl.Settings.Form.Manager.GetDS(strField, strValue, strOrderBy);

                case "FORMGRID":
                    return DataControl.Settings.FormGrid.Manager.GetDS(strField, strValue, strOrderBy);

                case "FORMGRIDSETTINGS":
                    return DataControl.Settings.FormGridSettings.Manager.GetDS(strField, strValue, strOrderBy);

                default:
                    // Unknown names give null rather than an empty DataSet, so callers must check
                    // for it.
                    return null;
            }
        }

        /// <summary>
        /// A failure during sync or config reading reaches the caller, and LastSync keeps its old
        /// value.
        /// </summary>
        public static void SyncNow(string p_strVersionNumber)
        {
            try
            {
                WebServiceLogic.Synchronize.SyncNow(p_strVersionNumber);
                // Only the first config row is used; with no rows, a new Data object supplies
                // LastPull with whatever default it holds.
                IList<DataControl.Settings.Config.Data> datas = DataControl.Settings.Config.Manager.GetDatas();
                DataControl.Settings.Config.Data data;
                if (datas.Count < 1)
                {
                    data = new DataControl.Settings.Config.Data();
                }
                else
                {
                    data = datas[0];
                }

                // This goes through the public setter, which stores the value without the
                // time-zone shift that the getter adds on each read.
                GlobalVariables.LastSync = data.LastPull;
            }
            catch
            {
                throw;
            }
        }

         
        public static bool SyncingNow
        {
            get
            {
                return WebServiceLogic.Synchronize.SyncingNow;
            }
        }

        public static bool SendEOD()
        {
            return WebServiceLogic.Synchronize.SendEOD();
        }

        public static string AssignHHCode()
        {            
            DateTime time = System.DateTime.Now;                  
            int intDayOfYear = time.DayOfYear;

            // The parts are joined without padding: day 45 at 9:07 gives "45", then the four-digit
            // year, then "97", so hour and minute can each take one or two digits.
            return intDayOfYear.ToString() + time.Year.ToString() + time.Hour.ToString() + time.Minute.ToString();
        }

        public static bool ValidateAndLoadCommSettings(string p_strHHCode, string p_strLocationName, string p_strURL, 
            long p_lngPort)
        {
            return WebServiceLogic.CommSettings.ValidateAndLoadCommSettings(p_strHHCode, p_strLocationName, p_strURL, p_lngPort);
        }


	}
}
