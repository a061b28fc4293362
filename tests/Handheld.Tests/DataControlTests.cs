/*
 * Exercises the customer manager's XML import and its checks on field names. Row builds one
 * SyncTblCustomers element as sync data would carry it, and save with true imports that element
 * keyed by its GUIDs. Each test then reads the result back through GetDatas by field and value.
 */
using System;
using System.Xml;
using Xunit;
using Customer = DataControl.Data.Customer;

namespace Handheld.Tests
{
    [Collection("Handheld")]
    public class DataControlTests
    {
        private static XmlNode Row(string guids, string changed, string name)
        {
            XmlDocument doc = new XmlDocument();
            // The values are concatenated straight into the XML, so they must not contain markup
            // characters. The change time is text in month/day/year form.
            doc.LoadXml("<SyncTblCustomers><GUIDs>" + guids + "</GUIDs><ChangeDateTime>" + changed + "</ChangeDateTime><Name>" + name + "</Name></SyncTblCustomers>");
            return doc.DocumentElement;
        }

        [Fact]
        public void SyncImportKeepsANewerLocalRow()
        {
            string guids = Guid.NewGuid().ToString();
            Customer.Manager.save(Row(guids, "3/1/2020 10:00:00 AM", "First"), true);

            // An import whose change time is earlier than the stored row's is ignored. One with
            // the same time replaces the stored row, and a later one replaces it too. Each case
            // still leaves a single row for those GUIDs.
            Customer.Manager.save(Row(guids, "3/1/2020 9:00:00 AM", "Older"), true);
            Assert.Equal("First", Customer.Manager.GetDatas("GUIDs", guids, "")[0].Name);

            Customer.Manager.save(Row(guids, "3/1/2020 10:00:00 AM", "Same"), true);
            Assert.Equal("Same", Customer.Manager.GetDatas("GUIDs", guids, "")[0].Name);

            Customer.Manager.save(Row(guids, "3/2/2020 10:00:00 AM", "Newer"), true);
            var rows = Customer.Manager.GetDatas("GUIDs", guids, "");
            Assert.Single(rows);
            Assert.Equal("Newer", rows[0].Name);
        }

        [Fact]
        public void SearchRejectsAFieldThatIsNotOneName()
        {
            // Text that is more than one plain name is refused with ArgumentException. This holds
            // for the field argument and for the sort argument.
            Assert.Throws<ArgumentException>(() => Customer.Manager.GetDatas("Name = '' or 1", "x", ""));
            Assert.Throws<ArgumentException>(() => Customer.Manager.GetDatas("Name", "x", "Name; drop table data"));
        }

        [Fact]
        public void MultiFieldSearchIgnoresCaseOnEveryField()
        {
            string guids = Guid.NewGuid().ToString();
            Customer.Manager.save(Row(guids, "3/1/2020 10:00:00 AM", "Mixed Case"), true);
            // The lower-case value differs from the stored "Mixed Case", yet the two-field search
            // still finds exactly one row.
            Assert.Single(Customer.Manager.GetDatas(new[] { "Name", "GUIDs" }, new[] { "mixed case", guids }, ""));
        }
    }
}
