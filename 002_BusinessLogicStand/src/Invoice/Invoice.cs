/*
 * Keeps one invoice in progress in static fields and works out its quantities, prices and product
 * rules. loadInvoiceData, or the CustomerGUIDs and InvoiceGUIDs setters, choose the invoice and
 * customer. ReloadInvoiceProducts then rebuilds two in-memory quantity maps and the subtotal from
 * the stored cabinet products through AddProduct. fillCabinet copies a template's products into a
 * cabinet, skipping those validateProductAllowed refuses, and CustomerDiscountPricing reprices
 * stored cabinet products from volume breaks found by getVolumeDiscountedPrice. The state is
 * shared by every caller in the process, and the InvoiceGUIDs setter accepts a new GUID only after
 * ClearAllData has emptied the old one.
 */
using System;
using System.Collections.Generic;
using DataControl.Data;
using DataControl.Data.Invoice;
using DataControl.Data.InvoiceCabinet;
using DataControl.Data.Product;
using DataControl.Data.InvoiceCabinetProduct;
using System.Collections;
using System.Data;
using DataControl.Data.Template;
using DataControl.Data.TemplateProduct;
using DataControl.Data.ProductByCustomerPrice;
using DataControl.Data.ProductPricing;

namespace BusinessLogicStand.Invoice
{
    public class Invoice
    {
        /// <summary>
        /// clears all invoice data info
        /// </summary>

         public static void ClearAllData()
        {
            // Clears the maps and totals. The sell-only and do-not-sell counts are reset where the
            // customer is set (loadInvoiceData, CustomerGUIDs).
            c_hshProducts.Clear();
            c_hshProductCabinet.Clear();
            // Once these are null, members that read the customer or invoice record, such as
            // CustomerName or the InvoiceNumber setter, throw until loadInvoiceData runs again;
            // the InvoiceNumber getter returns 0 instead.
            c_inv = null;
            c_invCab = null;
            c_invCabProd = null;
            c_cust = null;
            c_strProductFindResultGUIDs = "";
            c_decSubTotal = 0;
            c_decGrandTotal = 0;
            c_decTotalQtyOfItemsSold = 0;
            c_strCustomerGUIDs = "";
            c_strInvoiceGUIDs = "";

        }


        /// <summary>
        /// Sets the current invoice and customer. An empty invoice GUID gives a new blank invoice
        /// and leaves the cabinet list unchanged; an unknown one gives a new blank invoice with
        /// that GUID's cabinets (none), not the previous invoice's.
        /// </summary>
        public static void loadInvoiceData(string p_strInvoiceGUIDs, string p_strCustomerGUIDs)
        {
                // Stored before the lookup so that ReloadInvoiceProducts, which reads this field,
                // works on the same invoice.
                c_strInvoiceGUIDs = p_strInvoiceGUIDs;

                if (p_strInvoiceGUIDs == null || p_strInvoiceGUIDs == "")
                {
                    c_inv = new DataControl.Data.Invoice.Data();
                }
                else
                {
                    // Only the first invoice record matching the GUID is used.
                    IList<DataControl.Data.Invoice.Data> inv = DataControl.Data.Invoice.Manager.GetDatas("GUIDs", c_strInvoiceGUIDs, "");
                    if (inv.Count > 0)
                    {
                        c_inv = inv[0];
                        c_invCab = DataControl.Data.InvoiceCabinet.Manager.GetDatas("tblInvoiceGUIDs", c_strInvoiceGUIDs, "");

                    }
                    else
                    {
                        c_inv = new DataControl.Data.Invoice.Data();
                        c_invCab = DataControl.Data.InvoiceCabinet.Manager.GetDatas("tblInvoiceGUIDs", c_strInvoiceGUIDs, "");
                    }
                    
                }

                // An empty customer GUID leaves the current customer and the cached counts alone;
                // the InvoiceGUIDs setter relies on this by passing "".
                if (p_strCustomerGUIDs != null && p_strCustomerGUIDs != "")
                {
                    c_strCustomerGUIDs = p_strCustomerGUIDs;
                    // -1 marks the sell-only and do-not-sell counts as not loaded, so
                    // validateProductAllowed queries them again for the new customer.
                    c_intSellOnlyCount = -1;
                    c_intDoNotSellCount = -1;
                    IList<DataControl.Data.Customer.Data> cust = DataControl.Data.Customer.Manager.GetDatas("GUIDs", p_strCustomerGUIDs, "");
	                if (cust.Count > 0)
		                {
                            c_cust = cust[0];
		                }
	                else
		                {
                            // An unknown customer gets a blank record, so the customer properties
                            // read its defaults instead of throwing.
                            c_cust = new DataControl.Data.Customer.Data();
		                }
                }

        }


        public static string CustomerGUIDs
        {

            get
            {
                return c_strCustomerGUIDs;
            }
            set
            {
                // Setting the same GUID again is ignored and keeps the cached counts. For an
                // unknown GUID the string changes but c_cust keeps the previous customer's record.
                if (c_strCustomerGUIDs != value)
                {
                    c_strCustomerGUIDs = value;
                    c_intSellOnlyCount = -1;
                    c_intDoNotSellCount = -1;
                    IList<DataControl.Data.Customer.Data> cust = DataControl.Data.Customer.Manager.GetDatas("GUIDs", c_strCustomerGUIDs, "");
                    if (cust.Count > 0)
                    {
                        c_cust = cust[0];
                    }
                }
            }

        }

        public static string InvoiceGUIDs
        {
            get
            {
                return c_strInvoiceGUIDs;
            }
            set
            {
                // Takes effect only while no invoice GUID is set; later assignments are dropped
                // until ClearAllData empties it. Errors from the load and the reload are discarded
                // and the new GUID stays set.
                if (c_strInvoiceGUIDs == null || c_strInvoiceGUIDs == "")
                {
                    c_strInvoiceGUIDs = value;
                    try
                    {

                        loadInvoiceData(c_strInvoiceGUIDs, "");
                    }
                    catch
                    {
                    }
                    try
                    {
                        ReloadInvoiceProducts();
                    }
                    catch
                    {
                    }
                }

            }
        }

        public static int InvoiceNumber
        {
            get
            {
                try
                {
                    // With no invoice loaded, c_inv is null and the exception is caught, giving 0;
                    // the setter has no such guard.
                    return c_inv.Invoice;
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                c_inv.Invoice = value;
            }
        }      
      
        public static IList<DataControl.Data.InvoiceCabinet.Data> cabinets
        {
            get
            {
                // Null until an invoice with a non-empty GUID is loaded or reloaded;
                // CustomerDiscountPricing reads its Count and fails before then.
                return c_invCab;
            }
        }

        public static string CustomerName
        {
            get
            {
                return c_cust.Name;
            }
        }

        public static bool PONumberRequired
        {
            get
            {
                // Only the exact value 1 counts as required; any other value gives false.
                if (c_cust.PORequired == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public static decimal CreditLimitPerInvoice
        {
            get
            {
                return c_cust.CreditLimit;
            }

        }

        public static string CustomerTaxCodeGUIDs
        {
            get
            {
                return c_cust.tblTaxCodeGUIDs;
            }
        }

        public static int CustomerPriceCode
        {
            get
            {
                return c_cust.Cust_PriceCode;
            }
        }

        /// <summary>
        /// Rebuilds the quantity maps, subtotal and item count from the stored cabinet products.
        /// Both maps and the subtotal are reset first, so a second reload does not add again.
        /// </summary>
        public static void ReloadInvoiceProducts()
        {
            try
            {
                // All totals are reset before the empty-GUID check, so an invoice with no GUID
                // ends with empty maps, a zero subtotal and an unchanged cabinet list. GrandTotal
                // is not touched here.
                c_decTotalQtyOfItemsSold = 0;
                c_hshProducts.Clear();
                c_hshProductCabinet.Clear();
                c_decSubTotal = 0;

                if (c_strInvoiceGUIDs == null || c_strInvoiceGUIDs == "")
                {
                    return;
                }

                // Cabinets are re-read from storage and replace the list that loadInvoiceData set.
                c_invCab = DataControl.Data.InvoiceCabinet.Manager.GetDatas("tblInvoiceGUIDs", c_strInvoiceGUIDs, "");

                for (int i = 0, loopTo = c_invCab.Count; i < loopTo; i++)
                {
                    c_invCabProd = DataControl.Data.InvoiceCabinetProduct.Manager.GetDatas("tblInvoiceCabinetGUIDs", c_invCab[i].GUIDs, "");
                    for (int x = 0; x < c_invCabProd.Count; x++)
                    {
                        // Each stored row goes through a four-argument AddProduct, so the subtotal
                        // grows by quantity times price per row: rows of 2 at 3.00 and 1 at 5.00
                        // give 11.00.
                        AddProduct(c_invCabProd[x].tblProductGUIDs, c_invCabProd[x].tblInvoiceCabinetGUIDs, c_invCabProd[x].Quantity, c_invCabProd[x].Price);
                        try
                        {
                            // The item count is the plain sum of stored quantities over all
                            // cabinets. After the loop c_invCabProd holds only the last cabinet's
                            // rows.
                            c_decTotalQtyOfItemsSold = c_decTotalQtyOfItemsSold + c_invCabProd[x].Quantity;
                        }
                        catch
                        {
                        }
                    }
                }


            }
            catch (Exception exc)
            {
                // Any failure is rethrown with the HTS94 code, and the maps may be partly filled
                // at that point.
                throw new Exception("HTS94: " + exc.Message);
            }
        }

        public static decimal SubTotal
        {
            get
            {
                try
                {
                    return c_decSubTotal;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        public static decimal GrandTotal
        {
            get
            {
                return c_decGrandTotal;
            }
            set
            {
                c_decGrandTotal = value;
            }
        }

        public static void AddProduct(string ProductGUIDs, string CabinetGUIDs, string qty, string priceEach)
        {
            decimal decQty = 0;
            try
            {
                // An unparsable quantity or price becomes 0. A bad price adds the quantity with
                // nothing added to the subtotal; a bad quantity adds nothing to the totals but can
                // still create a map entry holding 0.
                decQty = decimal.Parse(qty);
            }
            catch
            {
                decQty = 0;
            }

            decimal decP = 0;
            try
            {
                decP = decimal.Parse(priceEach);
            }
            catch
            {
                decP = 0;
            }

            AddProduct(ProductGUIDs, CabinetGUIDs, decQty, decP);
        }

        public static void AddProduct(string ProductGUIDs, string CabinetGUIDs, decimal qty, decimal priceEach)
        {
            AddProduct(ProductGUIDs, CabinetGUIDs, qty);
            // The subtotal grows by price times quantity: 3 at 2.50 adds 7.50, and a negative
            // quantity subtracts.
            AddToSubTotal(priceEach * qty);
        }

        //put in my hastable and number setit
        public static void AddProduct(string ProductGUIDs, string CabinetGUIDs, decimal qty)
        {
            // The per-cabinet key is the trimmed product GUID followed directly by the trimmed
            // cabinet GUID, with no separator.
            if (!c_hshProductCabinet.Contains(ProductGUIDs.Trim() + CabinetGUIDs.Trim()))
            {
                c_hshProductCabinet.Add(ProductGUIDs.Trim() + CabinetGUIDs.Trim(), qty);
            }
            else
            {
                decimal decProdQty = 0;
                try
                {
                    decProdQty = decimal.Parse(c_hshProductCabinet[ProductGUIDs.Trim() + CabinetGUIDs.Trim()].ToString());
                }
                catch
                {
                    decProdQty = 0;
                }
                decProdQty = decProdQty + qty;

                // An entry that sums to exactly zero is removed: adding 2 and then -2 leaves no
                // key, while a negative amount on an absent key is stored as a negative quantity.
                if (decProdQty == 0)
                {
                    try
                    {
                        c_hshProductCabinet.Remove(ProductGUIDs.Trim() + CabinetGUIDs.Trim());
                    }
                    catch
                    {
                    }
                }
                else
                {
                    c_hshProductCabinet[ProductGUIDs.Trim() + CabinetGUIDs.Trim()] = decProdQty;
                }
            }

            // The product map uses the untrimmed GUID and holds the product's total across all
            // cabinets, so its keys can differ from the cabinet map's when a GUID has spaces.
            if (!c_hshProducts.Contains(ProductGUIDs))
            {
                c_hshProducts.Add(ProductGUIDs, qty);
            }
            else
            {
                decimal decProdQty = 0;
                try
                {
                    decProdQty = decimal.Parse(c_hshProducts[ProductGUIDs].ToString());
                }
                catch
                {
                    decProdQty = 0;
                }
                decProdQty = decProdQty + qty;

                if (decProdQty == 0)
                {
                    try
                    {
                        c_hshProducts.Remove(ProductGUIDs);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    c_hshProducts[ProductGUIDs] = decProdQty;
                }
            }
        }

        private static void AddToSubTotal(decimal price)
        {
            c_decSubTotal = c_decSubTotal + price;
        }

        //Number of items sold
        public static decimal TotalQtyOfItemsSold
        {
            get
            {
                try
                {
                    return c_decTotalQtyOfItemsSold;
                }
                catch
                {
                    return 0;
                }
            }
        }

        public static string defaultPrice(DataControl.Data.Product.Data p_Prod)
        {
            string price = "";
            price = p_Prod.Price.ToString();
            // Falls back to "0" only when the price's string form is empty.
            if (price == "")
            {
                price = "0";
            }
            return price;
        }

        public static decimal ProductQty(string ProductGUIDs)
        {
            // Reads the all-cabinet total from the product map; a product that is absent, or was
            // removed on reaching zero, gives 0.
            if (c_hshProducts.Contains(ProductGUIDs))
            {
                try
                {
                    return decimal.Parse(c_hshProducts[ProductGUIDs].ToString());
                }
                catch
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// gets volume discount price based on customer code
        /// Get specific by product and customer, if none then get ByProduct specific and then By product generic
        public static decimal getVolumeDiscountedPrice(string p_strProductGUIDs, decimal p_decQty, bool p_blnCheckCustomerOnly,
            ref bool p_blnCustomerSpecificPrice)
        {
            IList<DataControl.Data.ProductByCustomerPrice.Data> prodPrice;
            // The flag starts true and turns false once the customer-specific lookup finds
            // nothing, so on return it tells the caller which kind of break list was searched,
            // even when no break matched.
            p_blnCustomerSpecificPrice = true;
            prodPrice = SingletblProductByCustomerPriceByCustomerProduct(p_strProductGUIDs, p_blnCustomerSpecificPrice);
            if (prodPrice == null)
            {
                p_blnCustomerSpecificPrice = false;
                if (p_blnCheckCustomerOnly == false)
                {
                    prodPrice = SingletblProductByCustomerPriceByCustomerProduct(p_strProductGUIDs, p_blnCustomerSpecificPrice);
                }
            }
            if (prodPrice != null)
            {
                // Breaks are checked in the order returned, and the first whose inclusive range
                // holds the quantity wins: 1 to 9 at 5.00 and 10 to -1 at 4.50 give 4.50 for a
                // quantity of 12, since -1 is read as no upper limit.
                for (int i = 0; i < prodPrice.Count; i++)
                {
                    long fromQty = 0;
                    long toQty = 0;
                    try
                    {
                        // The empty catches leave a bound at 0 when it cannot be read.
                        fromQty = prodPrice[i].FromQuantity;
                    }
                    catch { }
                    try
                    {
                        toQty = prodPrice[i].ToQuantity;
                    }
                    catch { }
                    if (toQty == -1)
                    {
                        toQty = int.MaxValue;
                    }
                    if (p_decQty >= fromQty && p_decQty <= toQty)
                    {
                        return prodPrice[i].Price;
                    }

                }
            }
            // -9999999 means no matching break; CustomerDiscountPricing compares against this
            // exact value.
            return -9999999;
        }
        
        /// <summary>
        /// singletblProductByCustomerPriceByCustomerProduct1 returns whether a price break exists
        /// </summary>

        public static IList<DataControl.Data.ProductByCustomerPrice.Data> SingletblProductByCustomerPriceByCustomerProduct(string ProductGUIDs, bool p_blnCustomerSpecialPrice)
        {
            string[] strFields;
            string[] strValues;
            if (p_blnCustomerSpecialPrice == true)
            {
                strFields = new string[2];
                strValues = new string[2];
                strFields[0] = "tblCustomerGUIDs";
                strFields[1] = "tblProductGUIDs";
                // The customer lookup uses c_cust.GUIDs, so a customer record must be loaded
                // first.
                strValues[0] = c_cust.GUIDs;
                strValues[1] = ProductGUIDs;
            }
            else
            {
                strFields = new string[1];
                strValues = new string[1];
                strFields[0] = "tblProductGUIDs";                
                strValues[0] = ProductGUIDs;
            }

            IList<DataControl.Data.ProductByCustomer.Data> prodCust = DataControl.Data.ProductByCustomer.Manager.GetDatas(strFields, strValues, "");
            if (p_blnCustomerSpecialPrice == false)
            {
                // Product-wide breaks are the links with no customer, never another customer's.
                prodCust = new List<DataControl.Data.ProductByCustomer.Data>(prodCust).FindAll(p => string.IsNullOrEmpty(p.tblCustomerGUIDs));
            }
            if (prodCust.Count > 0)
            {
                // Only the first matching link's price rows are used; further links for the same
                // product are not read.
                IList<DataControl.Data.ProductByCustomerPrice.Data> prodCustPrice = DataControl.Data.ProductByCustomerPrice.Manager.GetDatas("tblProductByCustomerGUIDs", prodCust[0].GUIDs, "");

                if (prodCustPrice != null)
                {
                    if (prodCustPrice.Count > 0)
                    {
                        return prodCustPrice;
                    }
                }
            } 

            // Returns null, not an empty list, when no link or no price rows exist;
            // getVolumeDiscountedPrice tests for null.
            return null;
        }

        public static DataRow SingletblProductPricingListPriceCode(string tblProductGUIDs)
        {
            // Uses the current customer's price code, so c_cust must be loaded.
            return SingletblProductPricingListPriceCode(tblProductGUIDs, CustomerPriceCode);
        }

        public static DataRow SingletblProductPricingListPriceCode(string tblProductGUIDs, int intPriceCode)
        {
            string[] strFields = new string[2];
            string[] strValues = new string[2];
            strFields[0] = "Code";
            strFields[1] = "tblProductGUIDs";

            strValues[0] = intPriceCode.ToString();
            strValues[1] = tblProductGUIDs;


            // Returns the first row of the first table from the product lookup, or null when the
            // dataset, table or rows are missing.
            DataSet dsProdPricCode = DataControl.Data.ProductPricing.Manager.GetDS("tblProductGUIDs", tblProductGUIDs, "");
            if (dsProdPricCode != null)
            {
                if (dsProdPricCode.Tables.Count > 0)
                {
                    if (dsProdPricCode.Tables[0].Rows.Count > 0)
                    {
                        return dsProdPricCode.Tables[0].Rows[0];
                    }
                }
            }

            return null;
        }

        //Fills a cabinet to match a styles templates
        public static string fillCabinet(string p_strTemplateGUIDs, string p_strCabinetGUIDs)
        {
            try
            {
                string cabInvProdGuid = "";
                IList<DataControl.Data.Template.Data> templates = DataControl.Data.Template.Manager.GetDatas("GUIDs",
                    p_strTemplateGUIDs, "");

                // A missing template, or one with no products, returns "" and writes nothing.
                if (templates.Count < 1)
                {
                    return cabInvProdGuid;
                }

                // Template rows are read in DisplayOrder, so the cabinet rows are created and
                // saved in that order.
                IList<DataControl.Data.TemplateProduct.Data> dsTemplateProducts = DataControl.Data.TemplateProduct.Manager.GetDatas("tblTemplateGUIDs",  
                                p_strTemplateGUIDs, "DisplayOrder");

                if (dsTemplateProducts.Count < 1)
                {
                    return cabInvProdGuid;
                }
                DataControl.Data.TemplateProduct.Data cabProd;
                int iRowCount = dsTemplateProducts.Count;
                for (int iRow = 0; iRow < iRowCount; iRow++)
                {
                    cabProd = dsTemplateProducts[iRow];
                    //validate the product is allowed for the customer
                    if (validateProductAllowed(cabProd.tblProductGUIDs) == true)
                    {
                        DataControl.Data.InvoiceCabinetProduct.Data inspCabInvProd = new DataControl.Data.InvoiceCabinetProduct.Data();
                        inspCabInvProd.tblInvoiceCabinetGUIDs = p_strCabinetGUIDs;
                        inspCabInvProd.Inactive = 0;
                        inspCabInvProd.tblProductGUIDs = cabProd.tblProductGUIDs;
                        inspCabInvProd.Quantity = cabProd.Quantity;
                        // A template price of -1 means no fixed price, and the row is marked
                        // TemplateDefault. Any other price is copied and marked ManualChange, and
                        // CustomerDiscountPricing does not reprice either type.
                        decimal dPrice = -1;
                        try
                        {
                            dPrice = cabProd.Price;
                        }
                        catch
                        {
                        }
                        if (dPrice != decimal.Parse("-1"))
                        {
                            inspCabInvProd.Price = dPrice;
                            inspCabInvProd.ManualPrice = DataControl.Data.InvoiceCabinetProduct.Data.PricingType.ManualChange;
                        }
                        else
                        {
                            inspCabInvProd.ManualPrice = DataControl.Data.InvoiceCabinetProduct.Data.PricingType.TemplateDefault;
                        }

                        try
                        {
                            IList<DataControl.Data.Product.Data> prods = DataControl.Data.Product.Manager.GetDatas("GUIDs", cabProd.tblProductGUIDs, "");
                            if (prods.Count > 0)
                            {
                                if (prods[0].CheckSpecifications != null)
                                {
                                    // Specifications are copied only when something other than
                                    // dots and spaces remains, so "..." counts as empty; errors in
                                    // this lookup are ignored and leave the field unset.
                                    if (prods[0].CheckSpecifications.Trim().Replace(".", "") != "")
                                    {
                                        inspCabInvProd.CheckSpecifications = prods[0].CheckSpecifications;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // The three-argument AddProduct updates the quantity maps but not the
                        // subtotal, and it runs before the row is saved.
                        AddProduct(inspCabInvProd.tblProductGUIDs, inspCabInvProd.tblInvoiceCabinetGUIDs, inspCabInvProd.Quantity);

                        DataControl.Data.InvoiceCabinetProduct.Manager.SaveData(inspCabInvProd);
                        // Only the first row filled is recorded; if no row was allowed, the
                        // result stays "".
                        if (cabInvProdGuid == "")
                        {
                            cabInvProdGuid = inspCabInvProd.GUIDs;
                        }
                    }
                }

                return cabInvProdGuid;
            }
            catch (Exception exc)
            {
                // The original exception is kept as the inner exception under an empty message.
                throw new Exception("", exc);
            }
        }


        public static bool validateProductAllowed(string p_strProductGUIDs)
        {
            // The do-not-sell count is loaded once per customer. If the query fails, the count
            // stays -1, so the per-product do-not-sell check is skipped and the count is retried
            // on the next call.
            if (c_intDoNotSellCount < 0)
            {
                try
                {
                    IList<DataControl.Data.CustomerProductsDoNotSell.Data> dsTBLCDO = DataControl.Data.CustomerProductsDoNotSell.Manager.GetDatas("tblCustomerGUIDs", c_strCustomerGUIDs, "");
                    c_intDoNotSellCount = dsTBLCDO.Count;
                }
                catch (Exception exc)
                {
                }
            }
            if (c_intDoNotSellCount > 0)
            {
                string[] strFields = new string[2];
                string[] strValues = new string[2];

                strFields[0] = "tblCustomerGUIDs";
                strFields[1] = "tblProductGUIDs";
                strValues[0] = c_strCustomerGUIDs;
                strValues[1] = p_strProductGUIDs;
                    
                // Do-not-sell is checked first, so a product on that list is refused even when it
                // is also on the sell-only list.
                IList<DataControl.Data.CustomerProductsDoNotSell.Data> dsTBLCDO = DataControl.Data.CustomerProductsDoNotSell.Manager.GetDatas(strFields, strValues, "");
                if (dsTBLCDO.Count > 0)
                {
                    return false;
                }
            }

            if (c_intSellOnlyCount < 0)
            {
                try
                {
                    IList<DataControl.Data.CustomerProductsSellOnly.Data> dsTBLCSO = DataControl.Data.CustomerProductsSellOnly.Manager.GetDatas("tblCustomerGUIDs", c_strCustomerGUIDs, "");
                    c_intSellOnlyCount = dsTBLCSO.Count;
                }
                catch (Exception exc)
                {
                }
            }
            // With no sell-only entries, every product not refused above is allowed; otherwise
            // only listed products are. A failed count stays -1, which is not 0, so the
            // per-product sell-only query decides.
            if (c_intSellOnlyCount == 0)
            {
                return true;
            }

            string[] strFields2 = new string[2];
            string[] strValues2 = new string[2];

            strFields2[0] = "tblCustomerGUIDs";
            strFields2[1] = "tblProductGUIDs";
            strValues2[0] = c_strCustomerGUIDs;
            strValues2[1] = p_strProductGUIDs;

            IList<DataControl.Data.CustomerProductsSellOnly.Data> dsTBLCSOProd = DataControl.Data.CustomerProductsSellOnly.Manager.GetDatas(strFields2, strValues2, "");
            if (dsTBLCSOProd.Count > 0)
            {
                return true;
            }
            return false;
        }

        public static string ProductFindResultGUIDs
        {
            get
            {
                return c_strProductFindResultGUIDs;
            }
            set
            {
                c_strProductFindResultGUIDs = value;
            }
        }

        public static bool CustomerDiscountPricing()
        {
            try
            {
                // Maps each product GUID to its total quantity across all cabinets, so a volume
                // break is chosen by the whole invoice's amount rather than one cabinet's.
                Hashtable prodQtyHsh = new Hashtable();

                //update the invoice cabinet products with the customers pricing
                for (int i = 0, loopTo = cabinets.Count; i < loopTo; i++)
                {
                    //update the products in the cabinet with price level
                    IList<DataControl.Data.InvoiceCabinetProduct.Data> cabinetProducts = DataControl.Data.InvoiceCabinetProduct.Manager.GetDatas("tblInvoiceCabinetGUIDs", 
                        cabinets[i].GUIDs, "");
                    for (int ii = 0; ii < cabinetProducts.Count; ii++)
                    {
                        // Zero-quantity rows are marked Inactive -1, saved, and left out of the
                        // totals.
                        if (cabinetProducts[ii].Quantity == 0)
                        {
                            cabinetProducts[ii].Inactive = -1;
                            DataControl.Data.InvoiceCabinetProduct.Manager.SaveData(cabinetProducts[ii]);
                        }
                        else
                        {
                            if (prodQtyHsh.Contains(cabinetProducts[ii].tblProductGUIDs))
                            {
                                decimal qty = decimal.Parse(prodQtyHsh[cabinetProducts[ii].tblProductGUIDs].ToString());
                                qty = qty + cabinetProducts[ii].Quantity;
                                prodQtyHsh[cabinetProducts[ii].tblProductGUIDs] = qty;
                            }
                            else
                            {
                                prodQtyHsh.Add(cabinetProducts[ii].tblProductGUIDs, cabinetProducts[ii].Quantity);
                            }
                        }
                    }
                }

                int count = 0;
                foreach (string key in prodQtyHsh.Keys)
                {
                    count++;
                    decimal qty = 0;
                    try
                    {
                        qty = decimal.Parse(prodQtyHsh[key].ToString());
                    }
                    catch (Exception exc)
                    {
                    }

                    // A product with 4 in one cabinet and 8 in another has a total of 12, and its
                    // row in each cabinet is priced from the break that covers 12.
                    for (int i = 0, loopTo = cabinets.Count; i < loopTo; i++)
                    {
                        string[] strFields = new string[2];
                        string[] strValues = new string[2];
                        strFields[0] = "tblProductGUIDs";
                        strValues[0] = key;
                        strFields[1] = "tblInvoiceCabinetGUIDs";
                        strValues[1] = cabinets[i].GUIDs;
                        IList<DataControl.Data.InvoiceCabinetProduct.Data> cabProds = DataControl.Data.InvoiceCabinetProduct.Manager.GetDatas(strFields, strValues, "");

                        // Only the first matching row in each cabinet is considered.
                        if (cabProds.Count > 0)
                        {
                            bool blnSetPrice = false;
                            // Only Defaults, ColorCombo and DefaultApplyColorCombo rows are
                            // repriced; ManualChange and TemplateDefault rows keep their prices.
                            if (cabProds[0].ManualPrice == DataControl.Data.InvoiceCabinetProduct.Data.PricingType.Defaults)
                            {
                                blnSetPrice = true;
                            }
                            else if (cabProds[0].ManualPrice == DataControl.Data.InvoiceCabinetProduct.Data.PricingType.ColorCombo)
                            {
                                blnSetPrice = true;
                            }
                            else if (cabProds[0].ManualPrice == DataControl.Data.InvoiceCabinetProduct.Data.PricingType.DefaultApplyColorCombo)
                            {
                                blnSetPrice = true;
                            }
                            if (blnSetPrice == true)
                            {
                                bool blnUnused = false; 
                                decimal prodPrice = getVolumeDiscountedPrice(key, qty, false, ref blnUnused);
                                if (prodPrice != -9999999)
                                {
                                    cabProds[0].Price = prodPrice;
                                    // A repriced row is marked Defaults, so a later run can
                                    // reprice it again; when no break matches, the row keeps its
                                    // price and type.
                                    cabProds[0].ManualPrice = DataControl.Data.InvoiceCabinetProduct.Data.PricingType.Defaults;
                                    DataControl.Data.InvoiceCabinetProduct.Manager.SaveData(cabProds[0]);
                                }
                            }
                        }
                    }
                }
                // The in-memory maps and subtotal are not changed; ReloadInvoiceProducts rebuilds
                // them from the saved rows.
                return true;
            }
            catch (Exception exc)
            {
                // Any exception, including a null cabinet list, gives false, and rows already
                // saved stay saved.
                return false;
            }
        }

     
        public static ArrayList getProductGUIDs()
        {

            // The keys are copied into a new list whose order follows the Hashtable and is not
            // defined.
            return new ArrayList(c_hshProducts.Keys);
        }

          
        protected static string c_strInvoiceGUIDs = "";
        protected static string c_strCustomerGUIDs = "";
        private static DataControl.Data.Invoice.Data c_inv = null;
        private static IList<DataControl.Data.InvoiceCabinet.Data> c_invCab = null;
        private static IList<DataControl.Data.InvoiceCabinetProduct.Data> c_invCabProd = null;
        private static DataControl.Data.Customer.Data c_cust = null;
        /// <summary>
        /// Product GUID to that product's total quantity across all cabinets.
        /// </summary>
        private static Hashtable c_hshProducts = new Hashtable();
        /// <summary>
        /// Trimmed product GUID plus trimmed cabinet GUID to the quantity in that one cabinet.
        /// </summary>
        private static Hashtable c_hshProductCabinet = new Hashtable();
        private static decimal c_decTotalQtyOfItemsSold = 0;
        private static decimal c_decSubTotal = 0;
        private static decimal c_decGrandTotal = 0;
        private static string c_strProductFindResultGUIDs = "";
        /// <summary>
        /// -1 means not yet loaded for the current customer; validateProductAllowed fills these on
        /// first use.
        /// </summary>
        private static int c_intSellOnlyCount = -1;
        private static int c_intDoNotSellCount = -1;
    }
}
