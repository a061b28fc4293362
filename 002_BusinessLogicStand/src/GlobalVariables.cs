/*
 * Holds application-wide values in static members: the last sync time, the next invoice number
 * drawn from the synced invoice ranges, and a few settings holders. LastSync caches the time in a
 * static field and reloads it from the first config row while the cached value is below a
 * threshold; SyncNow in BusinessLogic writes it after a sync. GetNextInvoice reads a counter and
 * the first cust_Synchronize row. It keeps the number inside the Invoice1 to Invoice2 range and
 * moves to the Invoice3 to Invoice4 range once the first is passed.
 */
using System;

using DataControl.Data.Invoice;
using DataControl.Data.InvoiceCabinet;
using DataControl.Data.Product;
using DataControl.Data.InvoiceCabinetProduct;
using DataControl.Data.Template;
using DataControl.Data.TemplateProduct;
using BusinessLogicStand.Function;
using DataControl.Settings.Config;
using System.Collections.Generic;
using DataControl.Settings.cust_Synchronize;
using DataControl;

namespace BusinessLogicStand
{
    public class GlobalVariables
    {
        // Class to store global variables

        public const string MEASUREMENT_UNIT_GUIDs = "0000000001_A0";

        public GlobalVariables()
        {
            // This instance constructor writes the shared static field, so creating any
            // GlobalVariables object resets the cached time and sends the next LastSync read back
            // to the config table.
            c_dtLastSync = DateTime.Parse("1/1/2005");
        }

        // Track last time synchronization happened 
        private static DateTime c_dtLastSync;
        public static DateTime LastSync
        {
            get
            {
                try
                {
                    // A read before any set or load sees DateTime's default, which is also below
                    // the threshold, so it consults config; config is re-read on every get until a
                    // value at or past the threshold is cached.
                    if (c_dtLastSync < DateTime.Parse("1/1/2006"))
                    {
                        IList<DataControl.Settings.Config.Data> config = DataControl.Settings.Config.Manager.GetDatas();
                        DataControl.Settings.Config.Data conf;
                        if (config.Count < 1)
                        {
                            conf = new DataControl.Settings.Config.Data();
                        }
                        else
                        {
                            conf = config[0];
                        }
                        c_dtLastSync = conf.LastPull;
                    }
                }
                catch
                {
                    // A failure in the config lookup falls back to the constructor's early value
                    // instead of reaching the caller.
                    c_dtLastSync = DateTime.Parse("1/1/2005");
                }
                // The cached value stays unshifted and each read adds TimeZoneDifference hours, so
                // writing a read value back through the setter shifts it by the offset again.
                return c_dtLastSync.AddHours(DataControl.GlobalFunctions.TimeZoneDifference);
            }
            set
            {
                c_dtLastSync = value;
            }
        }



        public static int GetNextInvoice()
        {
            int intInvoice;
            try
            {
                // Each inner failure is rethrown with its own code and then wrapped by the outer
                // catch, giving messages such as "HTS177: HTS165: " followed by the original text.
                intInvoice = 0;

                try
                {
                    intInvoice = DataControl.GlobalFunctions.getNextInt("Invoice");
                }
                catch (Exception exc)
                {
                    throw new Exception("HTS165: " + exc.Message);
                }

                IList<DataControl.Settings.cust_Synchronize.Data> cust_Sync;
                try
                {
                    cust_Sync = DataControl.Settings.cust_Synchronize.Manager.GetDatas();
                    if (cust_Sync.Count < 1)
                    {
                        // An empty table is treated as a failure so it surfaces as the HTS167
                        // error instead of an index error below.
                        throw new Exception();
                    }
                }
                catch (Exception exc)
                {
                    throw new Exception("HTS167: Error getting Invoice Ranges. " + exc.Message);
                }

                int inv1 = 0;
                int inv2 = 0;

                try
                {
                    // A failed read leaves the bound at 0; with both bounds at 0, any positive
                    // counter takes the range-switch branch.
                    inv1 = cust_Sync[0].Invoice1;
                }
                catch
                {
                }
                try
                {
                    inv2 = cust_Sync[0].Invoice2;
                }
                catch
                {
                }

                // With a range of 100 to 199, a counter of 50 returns 100 and stores 101 as the
                // next value, a counter of 150 is returned unchanged, and a counter of 200 takes
                // the branch below.
                if (intInvoice < inv1)
                {
                    try
                    {
                        DataControl.GlobalFunctions.setNextInt("Invoice", inv1 + 1);
                        intInvoice = inv1;
                        return intInvoice;
                    }
                    catch (Exception exc)
                    {
                        throw new Exception("HTS172: Error Setting Next Invoice# " + inv1 + " " + exc.Message);
                    }
                }

                if (intInvoice > inv2)
                {
                    try
                    {
                        // The second range becomes the first: with Invoice3 500 and Invoice4 599,
                        // the call returns 500, stores 501 as the next counter and saves the row,
                        // so later calls check against 500 to 599.
                        cust_Sync[0].Invoice1 = cust_Sync[0].Invoice3;
                        cust_Sync[0].Invoice2 = cust_Sync[0].Invoice4;
                    }
                    catch (Exception exc)
                    {
                        throw new Exception("HTS173: Error setting Inv1 & Inv2 to Inv3 & Inv4. " + exc.Message);
                    }
                    try
                    {
                        inv1 = cust_Sync[0].Invoice1;
                    }
                    catch
                    {
                    }
                    try
                    {
                        DataControl.GlobalFunctions.setNextInt("Invoice", inv1 + 1);
                    }
                    catch (Exception exc)
                    {
                        throw new Exception("HTS174: Error Setting Next Invoice# " + inv1 + " "+exc.Message);
                    }

                    try
                    {
                        DataControl.Settings.cust_Synchronize.Manager.SaveData(cust_Sync[0]);
                    }
                    catch (Exception exc)
                    {
                        throw new Exception("HTS175: " + exc.Message);
                    }
                    try
                    {
                        Message.writeMessage("New Invoices Used", "Invoice3 " + inv1
                        + " now set as Low Invoice", true);
                    }
                    catch (Exception exc)
                    {
                        throw new Exception("HTS176: Error Writing Message. " + exc.Message);
                    }
                    intInvoice = inv1;
                }
                return intInvoice;
            }
            catch (Exception exc)
            {
                throw new Exception("HTS177: " + exc.Message);
            }
        }
        private static string c_strCloseBackToForm = "";
 
        public static string CloseBackToForm
        {
            get
            {
                return c_strCloseBackToForm;
            }
            set
            {
                c_strCloseBackToForm = value;
            }
        }
        private static string[] c_strSpecialSettings;
        public static string[] SpecialSettings
        {
            get{ return c_strSpecialSettings;}
            set{ c_strSpecialSettings = value;}
        }

        /// <summary>
        /// Unlike the other members this is an instance field, so each GlobalVariables object
        /// carries its own handler list.
        /// </summary>
        public EventHandler TodaysAppointmentChanged;
        
    }
}
