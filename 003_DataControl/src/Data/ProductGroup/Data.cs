/*
 * Entity for a product group with a name, a description and a parent group GUIDs link, plus the
 * base entity fields and a matching DataSet schema.
 */
using SQLite;
using System.Data;
using DataControl.Data.ProductGroup;


namespace DataControl.Data.ProductGroup
{
    public class Data : DataControl.Contracts.BusinessEntityBase
    {
        public Data()
        {
        }
        /// <summary>
        /// Only Name carries the SQLite Indexed attribute.
        /// </summary>
        [Indexed]
        public string Name { get; set; }
        public string Description { get; set; }
        public string tblProductGroupParentGUIDs { get; set; }

        public static DataSet DS
        {
            get
            {
                DataSet ds = basicDS;
                ds.Tables[0].Columns.Add("Name");
                ds.Tables[0].Columns.Add("Description");
                ds.Tables[0].Columns.Add("tblProductGroupParentGUIDs");


                return ds;
            }
        }
    }

}
