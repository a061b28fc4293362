/*
 * Holds one product record for SQLite storage, with Code marked as indexed. DS returns a DataSet
 * whose first table gets one column per field, added after the columns basicDS already provides.
 */
using System.Data;
using SQLite;

namespace DataControl.Data.Product
{
    public class Data : Contracts.BusinessEntityBase
    {
        public Data() { }
        [Indexed]
        public string Code { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public int AllowBreakDown { get; set; }
        /// <summary>
        /// These three values are plain strings, and nothing in this class parses or splits them.
        /// </summary>
        public string tblProductGUIDsBreakDown { get; set; }
        public int BreakdownQty { get; set; }
        public string tblProductGroupGUIDs { get; set; }
        public string tblPackagingGUIDs { get; set; }
        public int Labor { get; set; }
        public int CheckOnly { get; set; }
        public string CheckSpecifications { get; set; }
        public int NoTemplateDiscount { get; set; }
        public decimal WarrantyLaborOnlyPrice { get; set; }

        public static DataSet DS
        {
            get
            {
                // Columns.Add with only a name creates string columns, so Price, BreakdownQty and
                // the other numeric fields show as text. The price column is spelled in lower case
                // here, and DataTable name lookups fall back to a case-insensitive match.
                DataSet ProductDS = basicDS;
                ProductDS.Tables[0].Columns.Add("Code");
                ProductDS.Tables[0].Columns.Add("Description");
                ProductDS.Tables[0].Columns.Add("price");
                ProductDS.Tables[0].Columns.Add("AllowBreakDown");
                ProductDS.Tables[0].Columns.Add("tblProductGUIDsBreakDown");
                ProductDS.Tables[0].Columns.Add("BreakdownQty");
                ProductDS.Tables[0].Columns.Add("tblProductGroupGUIDs");
                ProductDS.Tables[0].Columns.Add("tblPackagingGUIDs");
                ProductDS.Tables[0].Columns.Add("Labor");
                ProductDS.Tables[0].Columns.Add("CheckOnly");
                ProductDS.Tables[0].Columns.Add("CheckSpecifications");
                ProductDS.Tables[0].Columns.Add("NoTemplateDiscount");
                ProductDS.Tables[0].Columns.Add("WarrantyLaborOnlyPrice");

                return ProductDS;
            }
        }
    }
}
