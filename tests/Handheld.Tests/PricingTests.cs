/*
 * Tests the session's price lookups: volume breaks for one customer or product-wide, repricing
 * every invoice line from those breaks, and the list-price row for the customer's price code.
 * Breaks links a product to a customer and stores its ranges; an empty customer link means all
 * customers. LoadCustomer saves a fresh customer and loads it into the cleared session.
 */
using Xunit;
using static Handheld.Tests.LocalRows;
using Session = BusinessLogicStand.Invoice.Invoice;
using Cust = DataControl.Data.Customer;
using Inv = DataControl.Data.Invoice;
using CabProd = DataControl.Data.InvoiceCabinetProduct;
using ByCust = DataControl.Data.ProductByCustomer;
using ByCustPrice = DataControl.Data.ProductByCustomerPrice;
using ListPrice = DataControl.Data.ProductPricing;

namespace Handheld.Tests
{
    [Collection("Handheld")]
    public class PricingTests
    {
        /// <summary>
        /// This is the value getVolumeDiscountedPrice returns when no break applies.
        /// </summary>
        private const decimal NoBreak = -9999999m;

        /// <summary>Volume breaks (from, to, price) for the product, for one customer or, with null, product-wide.</summary>
        private static void Breaks(string product, string customer, params (int from, int to, decimal price)[] breaks)
        {
            // A null customer is stored as an empty link, which is how product-wide breaks are
            // kept.
            string link = Save(ByCust.Manager.SaveData, new ByCust.Data { tblProductGUIDs = product, tblCustomerGUIDs = customer ?? "" }).GUIDs;
            foreach (var b in breaks)
                ByCustPrice.Manager.SaveData(new ByCustPrice.Data { tblProductByCustomerGUIDs = link, FromQuantity = b.from, ToQuantity = b.to, Price = b.price });
        }

        private static string LoadCustomer(string invoice = "", int priceCode = 0)
        {
            string cust = Save(Cust.Manager.SaveData, new Cust.Data { Name = NewId(), Cust_PriceCode = priceCode }).GUIDs;
            Session.ClearAllData();
            Session.loadInvoiceData(invoice, cust);
            return cust;
        }

        [Fact]
        public void VolumePriceTakesCustomerBreaksThenProductWideBreaks()
        {
            string cust = LoadCustomer(), p1 = NewId(), p2 = NewId();
            // A to-quantity of -1 leaves the range open at the top, so 5000 falls in the 11-and-up
            // break.
            Breaks(p1, cust, (1, 10, 5.00m), (11, -1, 4.00m));
            Breaks(p2, NewId(), (1, -1, 1.00m)); // another customer's own break
            Breaks(p2, null, (1, -1, 9.00m));
            bool specific = false;

            // A quantity of 10 is in the 1-10 break and gives 5.00, and specific is set because
            // the break belongs to this customer. A quantity of 0 matches no range.
            Assert.Equal(5.00m, Session.getVolumeDiscountedPrice(p1, 10, false, ref specific));
            Assert.True(specific);
            Assert.Equal(4.00m, Session.getVolumeDiscountedPrice(p1, 5000, false, ref specific));
            Assert.Equal(NoBreak, Session.getVolumeDiscountedPrice(p1, 0, false, ref specific));
            // p2's own break belongs to another customer, so the product-wide 9.00 applies and
            // specific is false. With true as the third argument the product-wide break is not
            // used, and NoBreak comes back.
            Assert.Equal(9.00m, Session.getVolumeDiscountedPrice(p2, 3, false, ref specific));
            Assert.False(specific);
            Assert.Equal(NoBreak, Session.getVolumeDiscountedPrice(p2, 3, true, ref specific));
            // An unknown product also gives NoBreak.
            Assert.Equal(NoBreak, Session.getVolumeDiscountedPrice(NewId(), 3, false, ref specific));
        }

        [Fact]
        public void CustomerDiscountPricingPricesTheInvoiceTotalAndKeepsSetPrices()
        {
            string inv = Save(Inv.Manager.SaveData, new Inv.Data()).GUIDs;
            string cab1 = InvoiceTests.Cabinet(inv), cab2 = InvoiceTests.Cabinet(inv), cab3 = InvoiceTests.Cabinet(inv);
            string cust = LoadCustomer(inv), p1 = NewId(), p2 = NewId();
            // The 4 and 7 units of p1 in two cabinets already reach 11, so both the default line
            // and the ColorCombo line become 4.00 with Defaults pricing. Either quantity alone
            // would fall in the 5.00 break, which shows the quantities are totaled across the
            // invoice.
            Breaks(p1, cust, (1, 10, 5.00m), (11, -1, 4.00m));
            Breaks(p2, cust, (1, -1, 3.00m));
            var a = InvoiceTests.Line(cab1, p1, 4, 6.00m);
            var b = InvoiceTests.Line(cab2, p1, 7, 6.00m, CabProd.Data.PricingType.ColorCombo);
            var manual = InvoiceTests.Line(cab3, p1, 1, 8.00m, CabProd.Data.PricingType.ManualChange);
            var template = InvoiceTests.Line(cab1, p2, 2, 0m, CabProd.Data.PricingType.TemplateDefault);
            var empty = InvoiceTests.Line(cab2, p2, 0, 0m);

            // The call returns true for this invoice.
            Assert.True(Session.CustomerDiscountPricing());

            Assert.Equal((4.00m, CabProd.Data.PricingType.Defaults), (InvoiceTests.Stored(a).Price, InvoiceTests.Stored(a).ManualPrice));
            Assert.Equal((4.00m, CabProd.Data.PricingType.Defaults), (InvoiceTests.Stored(b).Price, InvoiceTests.Stored(b).ManualPrice));
            // ManualChange and TemplateDefault lines keep their stored prices, and the
            // zero-quantity line is stored with Inactive -1.
            Assert.Equal(8.00m, InvoiceTests.Stored(manual).Price);
            Assert.Equal(0m, InvoiceTests.Stored(template).Price);
            Assert.Equal(-1, InvoiceTests.Stored(empty).Inactive);
        }

        [Fact]
        public void ListPriceCodeFindsTheProductsPricingRow()
        {
            string p = NewId();
            // Price3 is the column that matters because the customer's price code is 3.
            ListPrice.Manager.SaveData(new ListPrice.Data { tblProductGUIDs = p, Price0 = 10m, Price3 = 7.5m });
            LoadCustomer(priceCode: 3);

            var row = Session.SingletblProductPricingListPriceCode(p);
            // The row is found by product GUIDs, and its price column is read back as the text
            // "7.5".
            Assert.Equal((p, "7.5"), ((string)row["tblProductGUIDs"], (string)row["Price" + Session.CustomerPriceCode]));
            // An unknown product gives null instead of a row.
            Assert.Null(Session.SingletblProductPricingListPriceCode(NewId()));
        }
    }
}
