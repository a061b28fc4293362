/*
 * Defines the stored order-header record, adding order fields to the common BusinessEntityBase
 * columns. It also builds a matching DataSet layout that Manager fills row by row.
 */
using SQLite;
using System;
using System.Data;

using DataControl.Contracts;

namespace DataControl.Data.OrderHeader
{
    public class Data : BusinessEntityBase
    {
        public Data()
        {
        }

        /// <summary>
        /// SQLite-net creates an index on this column, which serves lookups by order number.
        /// </summary>
        [Indexed]
        public string OrderNumber { get; set; }


        public string CustomerNumber { get; set; }

        public DateTime StartDate { get; set; }

        public string Version { get; set; }

        public string Department { get; set; }

        public string LocationCode { get; set; }

        public string PO { get; set; }

        public int TotalCount { get; set; }

        public int TotalCases { get; set; }

        public int TotalCubes { get; set; }

        public decimal TotalWeight { get; set; }

        public string Status { get; set; }

        public string Confirmation { get; set; }

        public int TotalCost { get; set; }


        public static DataSet DS
        {
            get
            {
                // Columns.Add throws if a name already exists, so each read relies on basicDS
                // returning a table that lacks these names. Columns added by name alone are typed
                // string.
                DataSet ds = basicDS;

                ds.Tables[0].Columns.Add("OrderNumber");
                ds.Tables[0].Columns.Add("CustomerNumber");
                ds.Tables[0].Columns.Add("StartDate");
                ds.Tables[0].Columns.Add("Version");
                ds.Tables[0].Columns.Add("Department");
                ds.Tables[0].Columns.Add("LocationCode");
                ds.Tables[0].Columns.Add("PO");
                ds.Tables[0].Columns.Add("TotalCount");
                ds.Tables[0].Columns.Add("TotalCases");
                ds.Tables[0].Columns.Add("TotalCubes");
                ds.Tables[0].Columns.Add("TotalWeight");
                ds.Tables[0].Columns.Add("Status");
                ds.Tables[0].Columns.Add("Confirmation");
                ds.Tables[0].Columns.Add("TotalCost");
                return ds;
            }

        }
    }
}
