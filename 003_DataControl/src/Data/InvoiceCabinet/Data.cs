/*
 * Describes an invoice-cabinet link record: a key to an invoice, a key to a ship-to cabinet and a
 * decimal PercentDisc value. The record is stored as a SQLite table created by the Database below,
 * and is also shaped as extra columns on the basicDS schema.
 */
using SQLite;
using System.Data;
using DataControl.Contracts;


namespace DataControl.Data.InvoiceCabinet
{
    public class Data : BusinessEntityBase
    {
        public Data()
        {
    	}

        [Indexed]
        public string tblInvoiceGUIDs {get; set;}
        public string tblCustomerShipToCabinetGUIDs {get; set;}
        public decimal PercentDisc {get; set;}

        public static DataSet DS
        {
            get
            {
                DataSet ds = DataControl.Contracts.BusinessEntityBase.basicDS;
                ds.Tables[0].Columns.Add("tblInvoiceGUIDs");
                ds.Tables[0].Columns.Add("tblCustomerShipToCabinetGUIDs");
                ds.Tables[0].Columns.Add("PercentDisc");
                return ds;
            }
        }

    }

    public class Database : DataControl.Contracts.Database
    {
        public Database(string path) : base(path)
        {
            CreateTable<Data>();
            return;
        }
    }
}
