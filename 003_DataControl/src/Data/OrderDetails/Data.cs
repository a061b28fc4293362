/*
 * Holds one order line for SQLite storage, with OrderNumber and ItemCode marked as indexed, and
 * exposes DS, a DataSet whose first table gets one column per field.
 */
using System;
using System.Data;
using SQLite;

namespace DataControl.Data.OrderDetails
{
    public class Data : Contracts.BusinessEntityBase
    {
        public Data() { }

        [Indexed]
        public String OrderNumber { get; set; }
        [Indexed]
        public String ItemCode { get; set; }
        public String Description { get; set; }
        public Int32 Quantity { get; set; }


        public static DataSet DS
        {
            get
            {
                // Columns.Add with only a name creates string columns, so Quantity shows as text.
                DataSet dsData = basicDS;
                dsData.Tables[0].Columns.Add("OrderNumber");
                dsData.Tables[0].Columns.Add("ItemCode");
                dsData.Tables[0].Columns.Add("Description");
                dsData.Tables[0].Columns.Add("Quantity");                

                return dsData;
            }
        }
    }
}
