/*
 * Defines the row type of the Licensing table and the DataSet shape used to hand it out. Each
 * property maps to a SQLite column, and DS adds a column of the same name to the first table of
 * basicDS, which Manager.GetDS then fills row by row using those names. A new property needs a
 * column in DS and copying in Manager.GetDS and Manager.save, or it will be absent from the
 * DataSet or skipped on XML import.
 */
using DataControl.Contracts;
using SQLite;
using System.Data;

namespace DataControl.Settings.Licensing
{ 
    public class Data: DataControl.Contracts.BusinessEntityBase
    {
        public Data()
        {
        }

        [Indexed]
        public string LicensedTo { get; set; }
        public string CompanyGUIDs { get; set; }
        public string LocationGUIDs { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public int DiscountPreTax { get; set; }
        public int HHInvoicesStored { get; set; }
        public int ItemEntryDupAddOne { get; set; }
        public int ItemEntryDupNotify { get; set; }
        public string UPCBaseValue { get; set; }
        public int UPCBaseSuppressZeros { get; set; }
        public int UPCMinLength { get; set; }
        public int EditAutoInvoiceBeforeEmailing { get; set; }
        public int InvoiceReadyToEmail { get; set; }

      /// <summary>
      /// Columns.Add with only a name creates a string column, so integer settings such as
      /// UPCMinLength are held as text. The id and audit columns that GetDS fills are not added
      /// here and must already be present in basicDS.
      /// </summary>
      public static DataSet DS
      {
         get
         {
            DataSet ds = basicDS;
            ds.Tables[0].Columns.Add ("LicensedTo");
            ds.Tables[0].Columns.Add ("CompanyGUIDs");
            ds.Tables[0].Columns.Add ("LocationGUIDs");
            ds.Tables[0].Columns.Add ("Name");
            ds.Tables[0].Columns.Add ("Address1");
            ds.Tables[0].Columns.Add ("Address2");
            ds.Tables[0].Columns.Add ("City");
            ds.Tables[0].Columns.Add ("State");
            ds.Tables[0].Columns.Add ("Zip");
            ds.Tables[0].Columns.Add ("Country");
            ds.Tables[0].Columns.Add ("Phone");
            ds.Tables[0].Columns.Add ("Fax");
            ds.Tables[0].Columns.Add ("DiscountPreTax");
            ds.Tables[0].Columns.Add ("HHInvoicesStored");
            ds.Tables[0].Columns.Add ("ItemEntryDupAddOne");
            ds.Tables[0].Columns.Add ("ItemEntryDupNotify");
            ds.Tables[0].Columns.Add ("UPCBaseValue");
            ds.Tables[0].Columns.Add ("UPCBaseSuppressZeros");
            ds.Tables[0].Columns.Add ("UPCMinLength");
            ds.Tables[0].Columns.Add ("EditAutoInvoiceBeforeEmailing");         
            ds.Tables[0].Columns.Add ("InvoiceReadyToEmail");
            return ds;
         }
      }
    }
}
