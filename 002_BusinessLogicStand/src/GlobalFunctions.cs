/*
 * Holds a decimal rounding helper and the time-clock routines. RoundUp scales a value by a power
 * of ten, rounds half away from zero through double, then scales back. The clock members read
 * every time-clock row and treat a row as open when its stop time is before 1970 and its
 * identifier starts with the company identifier. StartTimeClock returns early if that customer
 * already has an open row. Otherwise it closes the first open row through StopTimeClock and saves
 * a new one, and both it and StopTimeClock swallow every exception.
 */
using System;
using System.Collections.Generic;

namespace BusinessLogicStand
{
    public class GlobalFunctions
    {
        /// <summary>
        /// Despite the name, this rounds half away from zero. With 2 places, 1.235 becomes 123.5,
        /// its floor is 123 and the fraction is .5, giving 124 and then 1.24. For -1.235 the value
        /// becomes -123.5, its ceiling is -123 and the gap is .5, giving -124 and then -1.24.
        /// </summary>
        public static decimal RoundUp(decimal p_decIn, int p_intPlaces)
        {
            // Builds the text "1" followed by p_intPlaces zeros, such as 100 for 2 places. Zero or
            // negative places leave r at 1, and a negative count then makes Decimal.Round below
            // throw.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("1");
            
            for (int i = 0; i < p_intPlaces; i++)
            {
                sb.Append("0");
            }

            decimal r = decimal.Parse(sb.ToString());
            decimal d1 = p_decIn * r;

            double d = (double)d1;
            if (p_decIn >= 0)
            {
                double d2 = Math.Floor(d); // Round Down
                if ((d - d2) < .5) // Round to nearest number if it is 0-4
                    d1 = (decimal)d2;
                else
                    d1 = (decimal)d2 + 1; // Round Up
            }
            else
            {
                double d2 = Math.Ceiling(d); // Round Up
                if ((d2 - d) < .5) // Round to nearest number if it is 0-4
                    d1 = (decimal)d2;
                else
                    d1 = (decimal)d2 - 1; // Round Up
            }
            
            
            d1 = d1 / r;
            // The final Decimal.Round sets the result to p_intPlaces decimal places.
            d1 = Decimal.Round(d1, p_intPlaces);

            return d1;
        }

        /// <summary>
        /// Closes only the first open row for the company and sets its stop time to now shifted
        /// back by TimeZoneDifference hours. Errors are swallowed, so callers cannot tell whether
        /// anything was closed.
        /// </summary>
        public static void StopTimeClock()
        {
            // Clock out before changing to another Invoice
            try
            {
                IList<DataControl.Data.TimeClock.Data> oDatas = 
                    DataControl.Data.TimeClock.Manager.GetDatas();
                // Clock out
                if (oDatas.Count > 0)
                {
                    for (int i = 0; i < oDatas.Count; i++)
                    {                        
                        // DateTime.Parse depends on the culture's day and month order, but day and
                        // month are equal in this date, so the cutoff is the same in any such
                        // culture.
                        if (oDatas[i].StopClock < 
                            DateTime.Parse("01/01/1970") &&
                            oDatas[i].GUIDs.StartsWith(DataControl.GlobalFunctions.CompanyGUIDs))
                        {
                            oDatas[i].StopClock = 
                                DateTime.Now.AddHours(-DataControl.GlobalFunctions.TimeZoneDifference);
                            DataControl.Data.TimeClock.Manager.SaveData(oDatas[i]);
                            // Setting i past the count ends the loop after the first row is
                            // closed.
                            i = oDatas.Count + 1;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
            }
        }

        /// <summary>
        /// True when any row is open under the same test that StopTimeClock uses. Unlike the start
        /// and stop methods, this getter lets exceptions from the data layer reach the caller.
        /// </summary>
        public static bool TimeClockRunning
        {
            get
            {
                IList<DataControl.Data.TimeClock.Data> oDatas =
                    DataControl.Data.TimeClock.Manager.GetDatas();
                if (oDatas.Count > 0)
                {
                    for (int i = 0; i < oDatas.Count; i++)
                    {
                        if (oDatas[i].StopClock < DateTime.Parse("01/01/1970") &&
                            oDatas[i].GUIDs.StartsWith(
                                DataControl.GlobalFunctions.CompanyGUIDs))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public static void StartTimeClock(string p_strCustomerGUIDs)
        {
            StartTimeClock(p_strCustomerGUIDs, "");
        }

        /// <summary>
        /// Fills in empty invoice and routing identifiers and calls the four-argument overload,
        /// which does all the work.
        /// </summary>
        public static void StartTimeClock(string p_strCustomerGUIDs, string p_strNotes)
        {
            StartTimeClock(p_strCustomerGUIDs, "", "", p_strNotes);
        }

        public static void StartTimeClock(string p_strCustomerGUIDs, string p_strInvoiceGUIDs,
            string p_strHandheldRoutingGUIDs, string p_strNotes)
        {
            try
            {                
                IList<DataControl.Data.TimeClock.Data> oDatas =
                    DataControl.Data.TimeClock.Manager.GetDatas();
                // Are we already clocked in?
                if (oDatas.Count > 0)
                {
                    for (int i = 0; i < oDatas.Count; i++)
                    {
                        // Only an open row for this same customer counts as already clocked in. An
                        // open row for a different customer is closed by StopTimeClock and a new
                        // row is started.
                        if (oDatas[i].StopClock < DateTime.Parse("01/01/1970") &&
                            oDatas[i].GUIDs.StartsWith(DataControl.GlobalFunctions.CompanyGUIDs) &&
                            oDatas[i].tblCustomerGUIDs == p_strCustomerGUIDs)
                        {
                            return;
                        }
                    }
                }

                // Clock out before changing to another Invoice
                StopTimeClock();
                
                // Clock in
                DataControl.Data.TimeClock.Data oData = new DataControl.Data.TimeClock.Data();
                // The start time uses the same time-zone shift as StopTimeClock, so stop minus
                // start gives the real elapsed time.
                oData.StartClock = DateTime.Now.AddHours(
                    -DataControl.GlobalFunctions.TimeZoneDifference);
                // The sync identifier here comes from RemoteSyncGUIDs, not from the config row
                // that Message.writeMessage uses.
                oData.tblSynchronizeGUIDs = DataControl.GlobalFunctions.RemoteSyncGUIDs;
                oData.tblCustomerGUIDs = p_strCustomerGUIDs;
                oData.tblInvoiceGUIDs = p_strInvoiceGUIDs;
                oData.tblHandheldRoutingGUIDs = p_strHandheldRoutingGUIDs;
                oData.Inactive = 0;
                try
                {
                    oData.Notes = p_strNotes;
                }
                catch
                {
                }
                DataControl.Data.TimeClock.Manager.SaveData(oData);
            }
            catch (Exception oEx)
            {
                
            }
        }
    }
}
