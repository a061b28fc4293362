// The business-logic library used as a caller would: sync from the back-office server, open an
// invoice for a customer, fill a cabinet from a template, apply the customer's pricing, then print
// the lines, the subtotal and the next invoice number.
// Usage: HOME=<folder> LANG=en_US.UTF-8 mono examples/InvoiceExample/bin/Debug/net48/InvoiceExample.exe [url]
using System;
using BusinessLogicStand.Invoice;
using Config = DataControl.Settings.Config;
using CabProd = DataControl.Data.InvoiceCabinetProduct;

namespace InvoiceExample
{
    static class Program
    {
        static int Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1";
            if (Config.Manager.GetDatas().Count == 0)
            {
                // What the settings screen stores: the server, its ports and the user.
                Config.Manager.SaveData(new Config.Data { URLMain = url, URLSecondary = url, UserName = "alex", Password = "secret",
                    BLWSName = "BusinessLogicWS.asmx", BLWSPort = 32325, SyncWSName = "Synchronize.asmx", SyncWSPort = 32323 });
            }
            if (!BusinessLogicStand.BusinessLogic.ValidateAndLoadCommSettings(BusinessLogicStand.BusinessLogic.AssignHHCode(), "Truck1", url, 32325))
            {
                Console.WriteLine("The server at " + url + " does not know location Truck1.");
                return 1;
            }
            BusinessLogicCustom.BusinessLogic.SyncNow("example");

            // An invoice for Acme Diner with two cabinets: one filled from the standard template,
            // one with 8 air filters at list price.
            const string customer = "CUST1", template = "TPL1", airFilter = "PROD1";
            var invoice = new DataControl.Data.Invoice.Data { tblCustomerGUIDs = customer, Invoice = BusinessLogicStand.GlobalVariables.GetNextInvoice() };
            DataControl.Data.Invoice.Manager.SaveData(invoice);
            var cabinet1 = new DataControl.Data.InvoiceCabinet.Data { tblInvoiceGUIDs = invoice.GUIDs };
            var cabinet2 = new DataControl.Data.InvoiceCabinet.Data { tblInvoiceGUIDs = invoice.GUIDs };
            DataControl.Data.InvoiceCabinet.Manager.SaveData(cabinet1);
            DataControl.Data.InvoiceCabinet.Manager.SaveData(cabinet2);

            Invoice.ClearAllData();
            Invoice.loadInvoiceData(invoice.GUIDs, customer);
            Invoice.fillCabinet(template, cabinet1.GUIDs);
            decimal listPrice = DataControl.Data.Product.Manager.GetDatas("GUIDs", airFilter, "")[0].Price;
            CabProd.Manager.SaveData(new CabProd.Data { tblInvoiceCabinetGUIDs = cabinet2.GUIDs, tblProductGUIDs = airFilter, Quantity = 8, Price = listPrice });
            Invoice.CustomerDiscountPricing();
            Invoice.ReloadInvoiceProducts();

            Console.WriteLine("Invoice " + Invoice.InvoiceNumber + " for " + Invoice.CustomerName);
            foreach (var cabinet in Invoice.cabinets)
            {
                foreach (var line in CabProd.Manager.GetDatas("tblInvoiceCabinetGUIDs", cabinet.GUIDs, ""))
                {
                    var product = DataControl.Data.Product.Manager.GetDatas("GUIDs", line.tblProductGUIDs, "")[0];
                    Console.WriteLine(string.Format("  {0,-10} {1,-26} {2,4} x {3,8:C}  {4}", product.Code, product.Description, line.Quantity, line.Price, line.ManualPrice));
                }
            }
            Console.WriteLine(string.Format("Subtotal {0:C}", Invoice.SubTotal));
            Console.WriteLine("Next invoice number " + BusinessLogicStand.GlobalVariables.GetNextInvoice());
            return 0;
        }
    }
}
