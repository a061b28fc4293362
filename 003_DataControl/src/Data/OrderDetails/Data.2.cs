using SQLite;
using System.Data;

using DataControl.Contracts;

namespace DataControl.Data.OrderDetails
{
    /// <summary>
    /// Order line item; OrderNumber ties it to a header and is indexed for lookups by order.
    /// </summary>
    public class Data : BusinessEntityBase 
    {
        public Data()
        { 
        }

        [Indexed]
        public string OrderNumber { get; set; }

        public string ItemCode { get; set; }

        public int Quantity { get; set; }

        /// <summary>
        /// Each get adds the line item columns to the table from basicDS; CreateDS writes rows
        /// using these names.
        /// </summary>
        public static DataSet DS
        {
            get
            {
                DataSet ds = basicDS;

                ds.Tables[0].Columns.Add("OrderNumber");
                ds.Tables[0].Columns.Add("ItemCode");
                ds.Tables[0].Columns.Add("Quantity");

                return ds;
            }

        }
    }

}
