/*
 * Entity linking a product GUIDs value to a customer GUIDs value with a customer-specific product
 * code, plus the base entity fields and a matching DataSet schema.
 */
using SQLite;
using System.Data;
using DataControl.Data.ProductByCustomer;


namespace DataControl.Data.ProductByCustomer
{
    public class Data : DataControl.Contracts.BusinessEntityBase
    {
        public Data()
        {
        }
        /// <summary>
        /// The SQLite Indexed attribute indexes tblProductGUIDs only.
        /// </summary>
        [Indexed]
        public string tblProductGUIDs { get; set; }
        public string tblCustomerGUIDs { get; set; }
        public string CustomerProductCode { get; set; }

        public static DataSet DS
        {
            get
            {
                DataSet ds = basicDS;

                ds.Tables[0].Columns.Add("tblProductGUIDs");
                ds.Tables[0].Columns.Add("tblCustomerGUIDs");
                ds.Tables[0].Columns.Add("CustomerProductCode");
                return ds;
            }
        }
    }

}
