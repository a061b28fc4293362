/*
 * Describes a customer record stored by sqlite-net in a table named after the class. It has an
 * indexed Name, several text references held as GUIDs strings, account and contact details, a
 * credit limit, integer flags, a start and end date and a price code. The DS property extends the
 * base DataSet template with one string column for each of these fields, for use by Manager when
 * it returns query results as a DataSet.
 */
using System;
using DataControl.Contracts;
using SQLite;
using System.Data;

namespace DataControl.Data.Customer
{
    public class Data : BusinessEntityBase
    {
        public Data() { }
        /// <summary>
        /// The index speeds lookups and ordering by Name in the field searches.
        /// </summary>
        [Indexed]
        public string Name { get; set; }
        public string tblCustomerStatusGUIDs { get; set; }
        public string tblSalesRepGUIDs { get; set; }
        public string AccountNum { get; set; }
        public string tblTaxCodeGUIDs { get; set; }
        public string tblTypeCodeGUIDs { get; set; }
        public int RouteDays { get; set; }
        public string Contact { get; set; }
        public decimal CreditLimit { get; set; }
        public int PORequired { get; set; }
        public int Exported { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
	    public int Cust_PriceCode { get; set; }
        public static DataSet DS
        {
            get
            {
                // basicDS returns a new DataSet on every get, so adding columns here changes only
                // this copy.
                DataSet ds = BusinessEntityBase.basicDS;

                ds.Tables[0].Columns.Add("Name");
                ds.Tables[0].Columns.Add("tblCustomerStatusGUIDs");
                ds.Tables[0].Columns.Add("tblSalesRepGUIDs");
                ds.Tables[0].Columns.Add("AccountNum");
                ds.Tables[0].Columns.Add("tblTaxCodeGUIDs");
                ds.Tables[0].Columns.Add("tblTypeCodeGUIDs");
                
                ds.Tables[0].Columns.Add("RouteDays");
                ds.Tables[0].Columns.Add("Contact");
                ds.Tables[0].Columns.Add("CreditLimit");
                ds.Tables[0].Columns.Add("PORequired");
                ds.Tables[0].Columns.Add("Exported");
                ds.Tables[0].Columns.Add("StartDate");
                ds.Tables[0].Columns.Add("EndDate");
                ds.Tables[0].Columns.Add("Cust_PriceCode");
                return ds;
            }
        }

    }
}
