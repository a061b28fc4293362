/*
 * Tests invoice numbering and the last-sync time in GlobalVariables, both backed by stored
 * settings rows. Each test saves the values it changes and puts them back in finally. The range
 * row is created only when none exists, and in that case it is deleted again, so later tests see
 * the store as it was.
 */
using System;
using System.Linq;
using Xunit;
using static Handheld.Tests.LocalRows;
using GV = BusinessLogicStand.GlobalVariables;
using DCGF = DataControl.GlobalFunctions;
using Ranges = DataControl.Settings.cust_Synchronize;
using Config = DataControl.Settings.Config;
using Msg = DataControl.Data.Messages;

namespace Handheld.Tests
{
    [Collection("Handheld")]
    public class GlobalVariablesTests
    {
        [Fact]
        public void GetNextInvoiceStartsBelowTheRangeAndMovesPastItToTheSpareRange()
        {
            // created records whether the row was made here, which decides between delete and
            // restore in finally.
            bool created = Ranges.Manager.GetDatas().Count == 0;
            var row = created ? Save(Ranges.Manager.SaveData, new Ranges.Data()) : Ranges.Manager.GetDatas()[0];
            var kept = (row.Invoice1, row.Invoice2, row.Invoice3, row.Invoice4);
            int next = DCGF.getNextInt("Invoice");
            try
            {
                (row.Invoice1, row.Invoice2, row.Invoice3, row.Invoice4) = (100, 101, 500, 600);
                Ranges.Manager.SaveData(row);
                DCGF.setNextInt("Invoice", 7);

                // Trace: 7 is below 100, so the first number is 100, then 101. Past 101 the spare
                // range moves into Invoice1/Invoice2 as 500-600, giving 500 and 501, and a "New
                // Invoices Used" message records the switch.
                Assert.Equal(new[] { 100, 101, 500, 501 }, Enumerable.Range(0, 4).Select(i => GV.GetNextInvoice()).ToArray());
                var moved = Ranges.Manager.GetDatas()[0];
                Assert.Equal((500, 600), (moved.Invoice1, moved.Invoice2));
                Assert.Contains(Msg.Manager.GetDatas("Subject", "New Invoices Used", ""), m => m.Message == "Invoice3 500 now set as Low Invoice");
            }
            finally
            {
                DCGF.setNextInt("Invoice", next);
                row = Ranges.Manager.GetDatas()[0];
                (row.Invoice1, row.Invoice2, row.Invoice3, row.Invoice4) = kept;
                if (created) Ranges.Manager.DeleteData(row); else Ranges.Manager.SaveData(row);
            }
        }

        [Fact]
        public void LastSyncReadsTheStoredLastPullUntilSetAndShiftsByTimeZone()
        {
            var conf = Config.Manager.GetDatas()[0];
            DateTime pulled = conf.LastPull;
            int zone = DCGF.TimeZoneDifference;
            try
            {
                conf.LastPull = new DateTime(2020, 3, 4, 5, 6, 7);
                Config.Manager.SaveData(conf);
                // This fixed value leaves the getter reading LastPull from the Config row.
                GV.LastSync = DateTime.Parse("1/1/2005");
                Assert.Equal(new DateTime(2020, 3, 4, 5, 6, 7), GV.LastSync);

                // Any other value is kept and read back shifted by TimeZoneDifference hours, so
                // midnight with a difference of 2 becomes 2:00.
                GV.LastSync = new DateTime(2021, 1, 2);
                DCGF.TimeZoneDifference = 2;
                Assert.Equal(new DateTime(2021, 1, 2, 2, 0, 0), GV.LastSync);
            }
            finally
            {
                DCGF.TimeZoneDifference = zone;
                conf.LastPull = pulled;
                Config.Manager.SaveData(conf);
                // Returns LastSync to the fixed value, under which it reads the stored LastPull
                // again.
                GV.LastSync = DateTime.Parse("1/1/2005");
            }
        }
    }
}
