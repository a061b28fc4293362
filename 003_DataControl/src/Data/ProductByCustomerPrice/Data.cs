/*
 * Entity for one price entry of a product-by-customer link: a quantity pair and a decimal price,
 * plus the base entity fields and a matching DataSet schema.
 */
using SQLite;
using System.Data;
using DataControl.Data.ProductByCustomerPrice;


namespace DataControl.Data.ProductByCustomerPrice
{
    public class Data : DataControl.Contracts.BusinessEntityBase
    {
        public Data()
        {
        }
        /// <summary>
        /// Only tblProductByCustomerGUIDs carries the SQLite Indexed attribute.
        /// </summary>
        [Indexed]
        public string tblProductByCustomerGUIDs { get; set; }
        public int FromQuantity { get; set; }
        public int ToQuantity { get; set; }
        public decimal Price { get; set; }


        /// <summary>
        /// Columns added by name alone are string-typed, so the quantities and price that CreateDS
        /// writes are stored as text.
        /// </summary>
        public static DataSet DS
        {
            get
            {
                DataSet ds = basicDS;

                ds.Tables[0].Columns.Add("tblProductByCustomerGUIDs");
                ds.Tables[0].Columns.Add("FromQuantity");
                ds.Tables[0].Columns.Add("ToQuantity");
                ds.Tables[0].Columns.Add("Price");

                return ds;
            }
        }
    }

}
