/*
 * Drives the invoice session, a static object in BusinessLogicStand, over rows saved through the
 * DataControl managers. The helpers save a customer, cabinet, cabinet line or template and return
 * its key or row. Tests clear the session, load an invoice and customer, then check totals,
 * per-product quantities and the lines fillCabinet writes. Because the session is static, each
 * test must call ClearAllData first, or it sees whatever the previous test left.
 */
using System.Linq;
using Xunit;
using static Handheld.Tests.LocalRows;
using Session = BusinessLogicStand.Invoice.Invoice;
using Cust = DataControl.Data.Customer;
using Inv = DataControl.Data.Invoice;
using Cab = DataControl.Data.InvoiceCabinet;
using CabProd = DataControl.Data.InvoiceCabinetProduct;
using Prod = DataControl.Data.Product;
using Tmpl = DataControl.Data.Template;
using TmplProd = DataControl.Data.TemplateProduct;
using DoNotSell = DataControl.Data.CustomerProductsDoNotSell;
using SellOnly = DataControl.Data.CustomerProductsSellOnly;

namespace Handheld.Tests
{
    [Collection("Handheld")]
    public class InvoiceTests
    {
        /// <summary>
        /// Returns the store-assigned GUIDs of a new customer that has only a name.
        /// </summary>
        internal static string Customer(string name) => Save(Cust.Manager.SaveData, new Cust.Data { Name = name }).GUIDs;

        /// <summary>
        /// With a null shipTo the cabinet has no ship-to link. InvoiceWizardTests passes an id to
        /// make a cabinet whose wizard labor is left alone.
        /// </summary>
        internal static string Cabinet(string invoice, string shipTo = null) =>
            Save(Cab.Manager.SaveData, new Cab.Data { tblInvoiceGUIDs = invoice, tblCustomerShipToCabinetGUIDs = shipTo }).GUIDs;

        /// <summary>
        /// Defaults pricing and WizardCalculated 0 make a plain line. Callers override these for
        /// the pricing and wizard cases and keep the returned row to compare with what is stored
        /// later.
        /// </summary>
        internal static CabProd.Data Line(string cabinet, string product, decimal qty, decimal price,
            CabProd.Data.PricingType pricing = CabProd.Data.PricingType.Defaults, int wizard = 0) =>
            Save(CabProd.Manager.SaveData, new CabProd.Data { tblInvoiceCabinetGUIDs = cabinet, tblProductGUIDs = product,
                Quantity = qty, Price = price, ManualPrice = pricing, WizardCalculated = wizard });

        /// <summary>
        /// Reads the line back by GUIDs to see what the code under test stored, rather than the
        /// caller's in-memory copy.
        /// </summary>
        internal static CabProd.Data Stored(CabProd.Data line) => CabProd.Manager.GetDatas("GUIDs", line.GUIDs, "")[0];

        /// <summary>
        /// The products are sorted, so the comparison does not depend on the order in which rows
        /// come back.
        /// </summary>
        private static string[] Filled(string cabinet) =>
            CabProd.Manager.GetDatas("tblInvoiceCabinetGUIDs", cabinet, "").Select(p => p.tblProductGUIDs).OrderBy(p => p).ToArray();

        /// <summary>
        /// Each tuple becomes one template product row. With no tuples, the template exists but has
        /// no rows.
        /// </summary>
        private static string Template(params (string product, decimal qty, decimal price, int order)[] rows)
        {
            string t = Save(Tmpl.Manager.SaveData, new Tmpl.Data { Name = NewId() }).GUIDs;
            foreach (var r in rows)
                TmplProd.Manager.SaveData(new TmplProd.Data { tblTemplateGUIDs = t, tblProductGUIDs = r.product, Quantity = r.qty, Price = r.price, DisplayOrder = r.order });
            return t;
        }

        [Fact]
        public void SessionLoadsInvoiceAndCustomerAndAddsProducts()
        {
            // A PORequired value of 1 is read back as PONumberRequired true.
            string cust = Save(Cust.Manager.SaveData, new Cust.Data { Name = "Acme", PORequired = 1 }).GUIDs;
            string inv = Save(Inv.Manager.SaveData, new Inv.Data { tblCustomerGUIDs = cust, Invoice = 4321 }).GUIDs;
            string cab = Cabinet(inv);

            Session.ClearAllData();
            Session.loadInvoiceData(inv, cust);
            Assert.Equal(4321, Session.InvoiceNumber);
            Assert.Equal(cab, Assert.Single(Session.cabinets).GUIDs);
            Assert.Equal(("Acme", true), (Session.CustomerName, Session.PONumberRequired));

            // The text and decimal overloads add to the same product. P1 gets 3 at 2.50 plus 1 at
            // 2.50, and P2 gets 2 at 1.25, so the subtotal is 7.50 + 2.50 + 2.50 = 12.50 and P1
            // totals 4.
            Session.AddProduct("P1", cab, "3", "2.50");
            Session.AddProduct("P2", cab, 2m, 1.25m);
            Session.AddProduct("P1", cab, 1m, 2.50m);
            Assert.Equal(12.50m, Session.SubTotal);
            Assert.Equal(4m, Session.ProductQty("P1"));
            Assert.Equal(new[] { "P1", "P2" }, Session.getProductGUIDs().Cast<string>().OrderBy(p => p));
        }

        [Fact]
        public void AddProductCountsBadTextAsZeroAndDropsAProductTakenBackToZero()
        {
            Session.ClearAllData();
            // Text that does not parse counts as 0. "three" adds no quantity, and "a lot" gives P2
            // a price of 0, so P2 adds 2 units but nothing to the subtotal.
            Session.AddProduct("P1", "C1", "three", "2.50");
            Session.AddProduct("P2", "C1", "2", "a lot");
            Assert.Equal(0m, Session.SubTotal);
            Assert.Equal(2m, Session.ProductQty("P2"));

            Session.AddProduct("P3", "C1", 3m, 1.50m);
            // Adding -3 brings P3 back to 0, which removes it from the product list.
            Session.AddProduct("P3", "C1", -3m, 1.50m);
            Assert.Equal(0m, Session.SubTotal);
            Assert.DoesNotContain("P3", Session.getProductGUIDs().Cast<string>());
        }

        [Fact]
        public void ReloadRebuildsTotalsFromStoredCabinetProductsAndClearEmptiesThem()
        {
            string inv = Save(Inv.Manager.SaveData, new Inv.Data { Invoice = 77 }).GUIDs;
            string cab1 = Cabinet(inv), cab2 = Cabinet(inv);
            Line(cab1, "P1", 4, 2.00m);
            Line(cab2, "P1", 7, 2.00m);
            Line(cab2, "P2", 1, 5.00m);

            Session.ClearAllData();
            Session.loadInvoiceData(inv, "");
            // Reloading twice gives the same totals, so a reload replaces what the session held
            // rather than adding to it. P1 has 4 + 7 units at 2.00 and P2 has 1 at 5.00, which
            // makes 27.00 for 12 units.
            Session.ReloadInvoiceProducts();
            Session.ReloadInvoiceProducts();
            Assert.Equal((27.00m, 12m, 11m), (Session.SubTotal, Session.TotalQtyOfItemsSold, Session.ProductQty("P1")));

            // Clearing resets the totals and product quantities to 0 and empties the product list.
            Session.ClearAllData();
            Assert.Equal((0m, 0m, 0m), (Session.SubTotal, Session.TotalQtyOfItemsSold, Session.ProductQty("P1")));
            Assert.Empty(Session.getProductGUIDs());
        }

        [Fact]
        public void FillCabinetCopiesTemplateRowsInDisplayOrder()
        {
            string p1 = NewId(), p2 = NewId(), cab = NewId();
            Prod.Manager.SaveData(new Prod.Data { GUIDs = p1, CheckSpecifications = "Check hinges" }, false);
            Prod.Manager.SaveData(new Prod.Data { GUIDs = p2, CheckSpecifications = " ... " }, false);
            // Display order, not argument order, decides which row is copied first. p1 has order
            // 1, so its line is the one fillCabinet returns.
            string t = Template((p2, 3m, 4.50m, 2), (p1, 2m, -1m, 1));
            Session.ClearAllData();
            Session.loadInvoiceData("", Customer("Plain"));

            string first = Session.fillCabinet(t, cab);

            var rows = CabProd.Manager.GetDatas("tblInvoiceCabinetGUIDs", cab, "");
            var r1 = rows.Single(r => r.tblProductGUIDs == p1);
            var r2 = rows.Single(r => r.tblProductGUIDs == p2);
            Assert.Equal(2, rows.Count);
            Assert.Equal(r1.GUIDs, first);
            // A template price of -1 marks the line TemplateDefault, while a set price is copied
            // and marked ManualChange. The product's CheckSpecifications is copied, except " ...
            // ", which leaves null.
            Assert.Equal((2m, CabProd.Data.PricingType.TemplateDefault, "Check hinges"), (r1.Quantity, r1.ManualPrice, r1.CheckSpecifications));
            Assert.Equal((4.50m, CabProd.Data.PricingType.ManualChange, null), (r2.Price, r2.ManualPrice, r2.CheckSpecifications));
            Assert.Equal(3m, Session.ProductQty(p2));

            // An unknown template, or one with no rows, returns an empty string and adds no lines.
            Assert.Equal("", Session.fillCabinet(NewId(), cab));
            Assert.Equal("", Session.fillCabinet(Template(), cab));
            Assert.Equal(2, CabProd.Manager.GetDatas("tblInvoiceCabinetGUIDs", cab, "").Count);
        }

        [Fact]
        public void FillCabinetJudgesEachCustomerByItsOwnLists()
        {
            string p1 = NewId(), p2 = NewId(), sellOnly = Customer("Sell only"), doNotSell = Customer("Do not sell");
            SellOnly.Manager.SaveData(new SellOnly.Data { tblCustomerGUIDs = sellOnly, tblProductGUIDs = p1 });
            DoNotSell.Manager.SaveData(new DoNotSell.Data { tblCustomerGUIDs = doNotSell, tblProductGUIDs = p1 });
            string t = Template((p1, 1m, -1m, 1), (p2, 1m, -1m, 2));
            string cab1 = NewId(), cab2 = NewId(), cab3 = NewId(), cab4 = NewId();

            Session.ClearAllData();
            // A customer with a sell-only list gets only the listed products. A customer with a
            // do-not-sell list gets everything except the listed ones.
            Session.loadInvoiceData("", sellOnly);
            Session.fillCabinet(t, cab1);
            Session.ClearAllData();
            Session.loadInvoiceData("", doNotSell);
            Session.fillCabinet(t, cab2);
            // Changing CustomerGUIDs without reloading still applies the new customer's sell-only
            // list, so fillCabinet reads the lists for the current CustomerGUIDs on every call.
            Session.CustomerGUIDs = sellOnly;
            Session.fillCabinet(t, cab3);
            Session.ClearAllData();
            Session.CustomerGUIDs = doNotSell;
            // With only CustomerGUIDs and InvoiceGUIDs set after a clear, the do-not-sell list
            // still applies, and the session ends up with that customer's name.
            Session.InvoiceGUIDs = Save(Inv.Manager.SaveData, new Inv.Data { tblCustomerGUIDs = doNotSell }).GUIDs;
            Session.fillCabinet(t, cab4);

            Assert.Equal(new[] { p1 }, Filled(cab1));
            Assert.Equal(new[] { p2 }, Filled(cab2));
            Assert.Equal(new[] { p1 }, Filled(cab3));
            Assert.Equal(new[] { p2 }, Filled(cab4));
            Assert.Equal("Do not sell", Session.CustomerName);
        }
    }
}
