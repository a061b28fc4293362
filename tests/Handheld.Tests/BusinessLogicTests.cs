/*
 * Checks two static business-logic helpers against rows stored through the real customer manager:
 * the handheld code built from the clock, and the query that picks its source by a name and
 * returns a DataSet. The class joins the Handheld collection, so no other test touches the shared
 * static state while it runs.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using static Handheld.Tests.LocalRows;
using BL = BusinessLogicCustom.BusinessLogic;
using Cust = DataControl.Data.Customer;

namespace Handheld.Tests
{
    [Collection("Handheld")]
    public class BusinessLogicTests
    {
        private static string[] Column(DataSet ds, string column) =>
            ds.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r[column]).ToArray();

        [Fact]
        public void AssignHHCodeJoinsDayOfYearYearHourAndMinute()
        {
            // The expected code is built the same way before and after the call, so a minute
            // rolling over during the call still matches one of them. For example, 9:05 on 14 Jan
            // 2021 gives "14" + "2021" + "9" + "5" = 14202195, with no padding.
            Func<DateTime, string> code = t => t.DayOfYear.ToString() + t.Year + t.Hour + t.Minute;
            DateTime before = DateTime.Now;
            string hh = BL.AssignHHCode();
            Assert.Contains(hh, new[] { code(before), code(DateTime.Now) });
        }

        [Fact]
        public void RetrieveDatabaseDSReadsCustomersByEitherName()
        {
            string account = NewId();
            Cust.Manager.SaveData(new Cust.Data { Name = "Beta", AccountNum = account });
            // Only this second save is checked for the store's own key, because it is given no
            // GUIDs.
            Assert.StartsWith("COMP101_", Save(Cust.Manager.SaveData, new Cust.Data { Name = "Alpha", AccountNum = account }).GUIDs);

            // Both customers share one account. With the same sort argument the two names return
            // the rows in opposite orders, and the lower-case name with no sort argument still
            // finds both rows.
            Assert.Equal(new[] { "Alpha", "Beta" }, Column(BL.retrieveDatabaseDS("Customers", "AccountNum", account, "id"), "Name"));
            Assert.Equal(new[] { "Beta", "Alpha" }, Column(BL.retrieveDatabaseDS("SingleCustomer", "AccountNum", account, "id"), "Name"));
            Assert.Equal(2, BL.retrieveDatabaseDS("singlecustomer", "AccountNum", account).Tables[0].Rows.Count);
        }

        [Fact]
        public void RetrieveDatabaseDSKnowsNoOtherName()
        {
            Assert.Null(BL.retrieveDatabaseDS("Invoices", "Form", NewId()));
        }
    }
}
