/*
 * Runs the library's sync jobs against the server replacement that the shared fixture provides,
 * then reads both sides to check the results. The tests read the server replacement's stored rows
 * by table name and the local tables through their managers. The tests also share static state:
 * the single config row, GlobalFunctions.TimeZoneDifference and the private g_blnSyncing flag.
 * Each test that changes one of these puts it back in a finally block, so later tests in the same
 * collection start from a zero time-zone offset and a cleared sync flag.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Xunit;
using Config = DataControl.Settings.Config;

namespace Handheld.Tests
{
    /// <summary>
    /// The library's jobs that talk to the back-office server, run against its replacement through
    /// the business-logic layers and the real proxies.
    /// </summary>
    [Collection("Handheld")]
    public class ServerTests
    {
        /// <summary>
        /// Server replacement taken from the fixture; the tests read its stored rows back with
        /// Rows(table name) to see what a sync pushed.
        /// </summary>
        private readonly BackOfficeServer.Server c_server;

        public ServerTests(HandheldFixture fixture)
        {
            c_server = fixture.Server;
        }

        /// <summary>
        /// Saves a local invoice with the fixed number 7001 and returns the saved object, so
        /// callers can match the server's rows on its GUIDs.
        /// </summary>
        private static DataControl.Data.Invoice.Data SaveInvoice(string rep, decimal subtotal)
        {
            var inv = new DataControl.Data.Invoice.Data { InvoiceRep = rep, Subtotal = subtotal, Invoice = 7001 };
            DataControl.Data.Invoice.Manager.SaveData(inv);
            return inv;
        }

        [Fact]
        public void SyncNowPushesLocalRowsPullsTheServersAndMovesLastPull()
        {
            var inv = SaveInvoice("Carol Field", 10m);

            // One call both pushes the pending invoice and pulls the server's tables into the
            // local ones.
            BusinessLogicCustom.BusinessLogic.SyncNow("test");

            Assert.Contains(c_server.Rows("SyncTblInvoices"), r => r["GUIDs"] == inv.GUIDs && r["InvoiceRep"] == "Carol Field");
            Assert.Single(DataControl.Data.Customer.Manager.GetDatas("Name", "Acme Diner", ""));
            Assert.Equal(12.50m, DataControl.Data.Product.Manager.GetDatas("GUIDs", "PROD1", "")[0].Price);
            Assert.Equal("Customers", DataControl.Settings.FormGrid.Manager.GetDatas("Form", "h_Customers", "")[0].tableName);
            // The sync must stamp LastPull with about the current time; the window runs from five
            // minutes before now to one minute after.
            DateTime lastPull = Config.Manager.GetDatas()[0].LastPull;
            Assert.True(lastPull > DateTime.Now.AddMinutes(-5) && lastPull <= DateTime.Now.AddMinutes(1));

            // A call made while a sync runs returns at once and changes nothing.
            FieldInfo syncing = typeof(WebServiceLogic.Synchronize).GetField("g_blnSyncing", BindingFlags.NonPublic | BindingFlags.Static);
            // This invoice is saved before the flag is set, so it is pending and would be pushed
            // by any sync that actually runs.
            var late = SaveInvoice("Late Rep", 1m);
            syncing.SetValue(null, true);
            try
            {
                Assert.True(BusinessLogicStand.BusinessLogic.SyncingNow);
                BusinessLogicCustom.BusinessLogic.SyncNow("test");
                Assert.DoesNotContain(c_server.Rows("SyncTblInvoices"), r => r["GUIDs"] == late.GUIDs);
            }
            finally
            {
                // Clearing the flag here matters, because a flag left true would make every later
                // SyncNow in the collection return without doing anything.
                syncing.SetValue(null, false);
            }
        }

        [Fact]
        public void SyncNowAgainSendsAndBringsWhatChangedSinceTheLastSyncAcrossATimeZone()
        {
            // A pull that ended in the future (as when a server echoes the requested end) leaves
            // nothing to pull, and the sync still ends well.
            var conf = Config.Manager.GetDatas()[0];
            conf.LastPull = DateTime.Now.AddMinutes(5);
            Config.Manager.SaveData(conf);
            // Calls the Synchronize layer directly rather than the business-logic wrapper.
            WebServiceLogic.Synchronize.SyncNow("test");

            try
            {
                // Reloaded because the sync above saved a new LastPull, and saving the stale
                // object would overwrite it.
                conf = Config.Manager.GetDatas()[0];
                // The offset of 2 is set both in the stored config and in the static
                // GlobalFunctions value. LastPull is one minute back, so the invoice and customer
                // made next must still fall inside the shifted window.
                conf.TimeZoneDifference = 2;
                conf.LastPull = DateTime.Now.AddMinutes(-1);
                Config.Manager.SaveData(conf);
                DataControl.GlobalFunctions.TimeZoneDifference = 2;
                var inv = SaveInvoice("Zone Rep", 5m);
                string name = "Zone " + Guid.NewGuid().ToString("N");
                DataSet ds = DataControl.Data.Customer.Manager.GetDS("GUIDs", "none", "");
                DataRow dr = ds.Tables[0].NewRow();
                dr["Name"] = name;
                ds.Tables[0].Rows.Add(dr);
                // UpdateDS signals success with an empty string; "h_CustomerDetail" names the form
                // whose table receives the new row.
                Assert.Equal("", BusinessLogicCustom.BusinessLogic.UpdateDS("h_CustomerDetail", "", "", ref ds));

                WebServiceLogic.Synchronize.SyncNow("test");

                Assert.Contains(c_server.Rows("SyncTblInvoices"), r => r["GUIDs"] == inv.GUIDs);
                Assert.Single(DataControl.Data.Customer.Manager.GetDatas("Name", name, ""));
            }
            finally
            {
                // Both copies of the offset go back to 0, so the other tests run with no shift.
                conf = Config.Manager.GetDatas()[0];
                conf.TimeZoneDifference = 0;
                Config.Manager.SaveData(conf);
                DataControl.GlobalFunctions.TimeZoneDifference = 0;
            }
        }

        [Fact]
        public void CommSettingsLoadARegisteredLocationOnly()
        {
            string hhCode = BusinessLogicStand.BusinessLogic.AssignHHCode();

            // A known location name at the right port loads the company and location fields into
            // the config row.
            Assert.True(BusinessLogicStand.BusinessLogic.ValidateAndLoadCommSettings(hhCode, "Truck1", "http://127.0.0.1", HandheldFixture.BLPort));
            var row = Config.Manager.GetDatas()[0];
            Assert.Equal(hhCode, row.HHCode);
            Assert.Equal("COMP1", row.CompanyGUID);
            Assert.Equal("DEMO", row.CompanyCode);
            Assert.Equal("01", row.LocationCode);
            Assert.Equal(HandheldFixture.BLPort, row.BLWSPort);

            // An unknown location name and a wrong port (1) both return false. The check that
            // follows shows there is still one config row with the first code, so a failed attempt
            // neither adds a row nor overwrites the stored one.
            Assert.False(BusinessLogicStand.BusinessLogic.ValidateAndLoadCommSettings("other", "Nowhere", "http://127.0.0.1", HandheldFixture.BLPort));
            Assert.False(BusinessLogicStand.BusinessLogic.ValidateAndLoadCommSettings("other", "Truck1", "http://127.0.0.1", 1));
            Assert.Equal(hhCode, Config.Manager.GetDatas().Single().HHCode);
        }

        [Fact]
        public void UpdateDSStoresRowsThatTheNextPullBringsBack()
        {
            string name = "Updated " + Guid.NewGuid().ToString("N");
            DataSet ds = DataControl.Data.Customer.Manager.GetDS("GUIDs", "none", "");
            DataRow dr = ds.Tables[0].NewRow();
            dr["Name"] = name;
            dr["AccountNum"] = "U-1";
            ds.Tables[0].Rows.Add(dr);

            // The new customer row is first pushed and then pulled back. Assert.Single below shows
            // that the pull does not add a duplicate of the row.
            Assert.Equal("", BusinessLogicCustom.BusinessLogic.UpdateDS("h_CustomerDetail", "", "", ref ds));
            BusinessLogicCustom.BusinessLogic.SyncNow("test");

            var pulled = DataControl.Data.Customer.Manager.GetDatas("Name", name, "");
            Assert.Single(pulled);
            Assert.Equal("U-1", pulled[0].AccountNum);
        }

        [Fact]
        public void SendEODReachesTheServer()
        {
            // SendEOD reports success, and the server's LocationTimes table must then hold a
            // Truck1 row with an EOD time set.
            Assert.True(BusinessLogicStand.BusinessLogic.SendEOD());
            Assert.Contains(c_server.Rows("LocationTimes"), r => r["LocationName"] == "Truck1" && !string.IsNullOrEmpty(r["EODTime"]));
        }
    }
}
