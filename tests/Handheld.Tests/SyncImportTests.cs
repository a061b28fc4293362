/*
 * Checks the round trip of sync rows for many local tables. Each test builds an XML row, passes it
 * to a manager's save(node, true) as a pulled row would arrive, then reads it back through
 * GetDatas or through the DataSet that GetDSBetween returns for pushing. The helpers build the XML
 * nodes and find rows by GUIDs. Other tests check that decimal text parses with a period under a
 * comma-decimal culture. The last test checks that sync stamps survive a repeat import and that
 * card fields are reduced.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Xml;
using Xunit;
using ICP = DataControl.Data.InvoiceCabinetProduct;

namespace Handheld.Tests
{
    /// <summary>
    /// Rows pulled from the server go in through save(XmlNode, true) and are pushed back out
    /// through GetDSBetween.
    /// </summary>
    [Collection("Handheld")]
    public class SyncImportTests
    {
        /// <summary>
        /// The range covers all of 2020, and both stamps in BaseRow are in May 2020, so
        /// GetDSBetween(From, To) includes those rows.
        /// </summary>
        private static readonly DateTime From = new DateTime(2020, 1, 1), To = new DateTime(2020, 12, 31);

        /// <summary>
        /// Parses the XML text and returns its root element, which is the node that save reads its
        /// fields from.
        /// </summary>
        private static XmlNode Row(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        private static XmlNode BaseRow(string guids)
        {
            return Row("<Row><GUIDs>" + guids + "</GUIDs><CreateDateTime>5/1/2020 8:00:00 AM</CreateDateTime><ChangeDateTime>5/2/2020 8:00:00 AM</ChangeDateTime><CreateUser>office</CreateUser><Inactive>1</Inactive></Row>");
        }

        /// <summary>
        /// The filter is built from the GUIDs text, and Assert.Single fails on either a missing row
        /// or a duplicate row.
        /// </summary>
        private static DataRow Find(DataSet ds, string guids)
        {
            DataRow[] rows = ds.Tables[0].Select("GUIDs = '" + guids + "'");
            Assert.Single(rows);
            return rows[0];
        }

        [Fact]
        public void CustomerContactsShipToAndBillToArePulledAndPushed()
        {
            // The save entries are typed as returning object so that three managers with different
            // data types can share one array.
            var managers = new (Func<XmlNode, bool, object> save, Func<DateTime, DateTime, DataSet> push)[]
            {
                (DataControl.Data.CustomerContacts.Manager.save, DataControl.Data.CustomerContacts.Manager.GetDSBetween),
                (DataControl.Data.CustomerShipTo.Manager.save, DataControl.Data.CustomerShipTo.Manager.GetDSBetween),
                (DataControl.Data.CustomerBillTo.Manager.save, DataControl.Data.CustomerBillTo.Manager.GetDSBetween),
            };
            foreach (var manager in managers)
            {
                // A fresh GUID for each table keeps rows left by earlier runs from matching.
                string guids = Guid.NewGuid().ToString();
                manager.save(BaseRow(guids), true);
                DataRow row = Find(manager.push(From, To), guids);
                // The tuples compare element by element with Equals, so Inactive must come back as
                // the string "1", not as a number.
                Assert.Equal(("office", "1"), (row["CreateUser"], row["Inactive"]));
            }
        }

        [Fact]
        public void ProductImportKeepsThePricingFields()
        {
            string guids = Guid.NewGuid().ToString();
            DataControl.Data.Product.Manager.save(Row("<SyncTblProducts><GUIDs>" + guids + "</GUIDs><ChangeDateTime>5/2/2020 8:00:00 AM</ChangeDateTime><Code>P-9</Code><Price>12.75</Price><Labor>1</Labor><CheckOnly>1</CheckOnly><CheckSpecifications>Temp 40F</CheckSpecifications></SyncTblProducts>"), true);
            var product = DataControl.Data.Product.Manager.GetDatas("GUIDs", guids, "")[0];
            Assert.Equal(12.75m, product.Price);
            Assert.Equal(1, product.Labor);
            Assert.Equal(1, product.CheckOnly);
            Assert.Equal("Temp 40F", product.CheckSpecifications);
        }

        [Fact]
        public void CabinetProductKeepsPricingTypeAndTaxableThroughExportAndImport()
        {
            // Taxable "Y" and the TemplateDefault pricing type are set to non-default values so
            // that losing either one on export or import would show.
            var item = new ICP.Data { tblInvoiceCabinetGUIDs = "cab", tblProductGUIDs = "prod", Quantity = 2, Price = 3, Taxable = "Y", ManualPrice = ICP.Data.PricingType.TemplateDefault };
            ICP.Manager.SaveData(item);
            // A window of one day on each side of now catches the row just saved.
            DataSet ds = ICP.Manager.GetDSBetween(DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ds.GetXml());
            // Picks the exported Table1 element whose GUIDs child matches, which has the same
            // shape a pushed row has.
            XmlNode exported = doc.SelectSingleNode("//Table1[GUIDs='" + item.GUIDs + "']");

            // The row is deleted first, so save has to create it again from the exported node
            // alone.
            ICP.Manager.DeleteData(item);
            ICP.Manager.save(exported, true);

            var back = ICP.Manager.GetDatas("GUIDs", item.GUIDs, "");
            Assert.Single(back);
            Assert.Equal(ICP.Data.PricingType.TemplateDefault, back[0].ManualPrice);
            Assert.Equal("Y", back[0].Taxable);
            Assert.Equal("prod", back[0].tblProductGUIDs);
        }

        [Fact]
        public void ImportReadsPeriodDecimalsOnACommaDecimalDevice()
        {
            CultureInfo device = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the period is a group separator, so a culture-bound
            // decimal.Parse("12.75") gives 1275. Each save must still give 12.75.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Func<string, XmlNode> row = field => Row("<Row><GUIDs>" + Guid.NewGuid() + "</GUIDs><ChangeDateTime>5/2/2020 8:00:00 AM</ChangeDateTime><" + field + ">12.75</" + field + "></Row>");
                // Every saved value is a decimal, so the ten fields share one array and each must
                // equal 12.75.
                Assert.All(new[]
                {
                    DataControl.Data.GeoTracking.Manager.save(row("Latitude"), true).Latitude,
                    DataControl.Data.Invoice.Manager.save(row("Subtotal"), true).Subtotal,
                    DataControl.Data.InvoiceCabinet.Manager.save(row("PercentDisc"), true).PercentDisc,
                    DataControl.Data.Packaging.Manager.save(row("Price"), true).Price,
                    DataControl.Data.Service.Manager.save(row("UsedQuantity"), true).UsedQuantity,
                    DataControl.Data.TaxCode.Manager.save(row("TaxRate1"), true).TaxRate1,
                    DataControl.Data.TemplateProduct.Manager.save(row("Quantity"), true).Quantity,
                    DataControl.Data.ProductByCustomerPrice.Manager.save(row("Price"), true).Price,
                    DataControl.Data.ProductPricing.Manager.save(row("Price0"), true).Price0,
                    DataControl.Data.InvoicePayment.Manager.save(row("Amount"), true).Amount,
                }, value => Assert.Equal(12.75m, value));
            }
            finally
            {
                // Restored so that later tests on this thread parse with the culture they expect.
                Thread.CurrentThread.CurrentCulture = device;
            }
        }

        [Fact]
        public void ImportKeepsMinimumParentTableAndSyncStampsButNoCardSecrets()
        {
            string guids = Guid.NewGuid().ToString(), head = "<Row><GUIDs>" + guids + "</GUIDs><ChangeDateTime>5/2/2020 8:00:00 AM</ChangeDateTime>";
            Assert.Equal(4m, DataControl.Data.ProductLocation.Manager.save(Row(head + "<Minimum>4</Minimum></Row>"), true).Minimum);
            // The XML field is the lowercase parentTable, but the value must land in ParentTable.
            // This manager's save takes no second argument.
            Assert.Equal("Customer", DataControl.Settings.Form.Manager.save(Row(head + "<parentTable>Customer</parentTable></Row>")).ParentTable);

            XmlNode order = Row(head + "<ChangeUser>office</ChangeUser><OrderNumber>7</OrderNumber></Row>");
            // The same node is saved twice, so the second save meets an existing row. The imported
            // ChangeDateTime and ChangeUser must survive both saves.
            DataControl.Data.OrderHeader.Manager.save(order, true);
            DataControl.Data.OrderHeader.Manager.save(order, true);
            var header = DataControl.Data.OrderHeader.Manager.GetDatas("GUIDs", guids, "")[0];
            Assert.Equal((new DateTime(2020, 5, 2, 8, 0, 0), "office"), (header.ChangeDateTime, header.ChangeUser));

            DataControl.Data.InvoicePayment.Manager.save(Row(head + "<CardNumber>4111111111111111</CardNumber><VerifyID>123</VerifyID></Row>"), true);
            var payment = DataControl.Data.InvoicePayment.Manager.GetDatas("GUIDs", guids, "")[0];
            // The card number is kept only as its last four characters, and VerifyID is stored
            // empty.
            Assert.Equal(("1111", ""), (payment.CardNumber, payment.VerifyID));
        }
    }
}
