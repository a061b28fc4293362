/*
 * Describes one invoice in two forms. Its properties are stored by the SQLite mapping in their own
 * table, and its DataSet schema adds these columns after the shared ones from
 * BusinessEntityBase.basicDS. The Database subclass below creates the table when it is built. The
 * Manager in this namespace fills DS rows from stored records by column name, so property names
 * and column names must stay in step.
 */
using System;
using SQLite;
using System.Data;
using DataControl.Contracts;


namespace DataControl.Data.Invoice
{
    public class Data : BusinessEntityBase
    {
        public Data()
        {
    	}

        /// <summary>
        /// Marked [Indexed] for the SQLite mapping, so queries that filter on the customer key can
        /// use an index.
        /// </summary>
        [Indexed]
        public string tblCustomerGUIDs {get; set;}
        public string tblCustomerBillToGUIDs {get; set;}
        public string tblCustomerShipToGUIDs {get; set;}
        /// <summary>
        /// Integer invoice number; Manager.save also orders its GUIDs lookup by this column.
        /// </summary>
        public int Invoice {get; set;}
        public string CustomerPO {get; set;}
        /// <summary>
        /// Amounts are decimals and are read from XML with the invariant culture, so the text
        /// '12.50' becomes 12.50 on any device.
        /// </summary>
        public decimal Subtotal {get; set;}
        public decimal Discount {get; set;}
        public decimal Tax {get; set;}
        public decimal LowTax {get; set;}
        public string OtherChargesType {get; set;}
        public decimal OtherCharges {get; set;}
        public string OtherCharges2Type {get; set;}
        public decimal OtherCharges2 {get; set;}
        public string Signature {get; set;}
        public string InvoiceFlag {get; set;}
        public string DiscountType {get; set;}
        public string SignedName {get; set;}
        public string tblSynchronizeGUIDs {get; set;}
        public decimal TotalTaxable {get; set;}
        public string tblPackagingGUIDs {get; set;}
        public decimal PackagingCharges {get; set;}
        public string tblPackaging2GUIDs {get; set;}
        public decimal PackagingCharges2 { get; set; }
        public decimal AfterDiscount {get; set;}
        public decimal GrandTotal {get; set;}
        public string tblTypeCodeGUIDs {get; set;}
        public string Voided {get; set;}
        /// <summary>
        /// Manager.save parses this with the current culture, unlike the decimal amounts.
        /// </summary>
        public DateTime DateSigned {get; set;}
        public decimal TotalQtyOfItemsSold {get; set;}
        public string InvoiceRep {get; set;}
        public string OrderNumber {get; set;}
        public string OrderStatus {get; set;}
        /// <summary>
        /// Held as an integer; Manager.save uses int.Parse, so text such as 'true' fails and leaves
        /// the earlier value in place.
        /// </summary>
        public int InvoiceEditable {get; set;}

        /// <summary>
        /// Adds the invoice columns to the first table of the DataSet that basicDS returns.
        /// DataColumnCollection.Add throws DuplicateNameException on a name that is already
        /// present, so that table must not hold any of these names yet. Columns.Add(name) types
        /// each column as string.
        /// </summary>
        public static DataSet DS
        {
            get
            {
                DataSet ds = DataControl.Contracts.BusinessEntityBase.basicDS;
                ds.Tables[0].Columns.Add("tblCustomerGUIDs");
                ds.Tables[0].Columns.Add("tblCustomerBillToGUIDs");
                ds.Tables[0].Columns.Add("tblCustomerShipToGUIDs");
                ds.Tables[0].Columns.Add("Invoice");
                ds.Tables[0].Columns.Add("CustomerPO");
                ds.Tables[0].Columns.Add("Subtotal");
                ds.Tables[0].Columns.Add("Discount");
                ds.Tables[0].Columns.Add("Tax");
                ds.Tables[0].Columns.Add("LowTax");
                ds.Tables[0].Columns.Add("OtherChargesType");
                ds.Tables[0].Columns.Add("OtherCharges");
                ds.Tables[0].Columns.Add("OtherCharges2Type");
                ds.Tables[0].Columns.Add("OtherCharges2");
                ds.Tables[0].Columns.Add("Signature");
                ds.Tables[0].Columns.Add("InvoiceFlag");
                ds.Tables[0].Columns.Add("DiscountType");
                ds.Tables[0].Columns.Add("SignedName");
                ds.Tables[0].Columns.Add("tblSynchronizeGUIDs");
                ds.Tables[0].Columns.Add("TotalTaxable");
                ds.Tables[0].Columns.Add("tblPackagingGUIDs");
                ds.Tables[0].Columns.Add("PackagingCharges");
                ds.Tables[0].Columns.Add("tblPackaging2GUIDs");
                ds.Tables[0].Columns.Add("PackagingCharges2");
                ds.Tables[0].Columns.Add("AfterDiscount");
                ds.Tables[0].Columns.Add("GrandTotal");
                ds.Tables[0].Columns.Add("tblTypeCodeGUIDs");
                ds.Tables[0].Columns.Add("Voided");
                ds.Tables[0].Columns.Add("DateSigned");
                ds.Tables[0].Columns.Add("TotalQtyOfItemsSold");
                ds.Tables[0].Columns.Add("InvoiceRep");
                ds.Tables[0].Columns.Add("OrderNumber");
                ds.Tables[0].Columns.Add("OrderStatus");
                ds.Tables[0].Columns.Add("InvoiceEditable");
                // The order of these Add calls fixes the column order that readers of the table
                // see.
                return ds;
            }
        }

    }

    /// <summary>
    /// Opens the database at the given path through the base class; Repository builds one of these
    /// in its static setup.
    /// </summary>
    public class Database : DataControl.Contracts.Database
    {
        public Database(string path) : base(path)
        {
            // The table is created on construction, so it exists before Repository runs its first
            // query.
            CreateTable<Data>();
            return;
        }
    }

}
