/*
 * Describes one service record stored through the SQLite Database, with Name marked Indexed. DS
 * extends the first table from basicDS with a string column for each property added here.
 */
using System.Data;
using DataControl.Contracts;
using SQLite;

namespace DataControl.Data.Service
{
    public class Data : BusinessEntityBase
    {
        public Data()
        {
        }

        [Indexed]
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal UsedQuantity { get; set; }
        public string tblTimeConversionGUIDs { get; set; }

        public static DataSet DS
        {
            get
            {
                DataSet ds = BusinessEntityBase.basicDS;
                ds.Tables[0].Columns.Add("Name");
                ds.Tables[0].Columns.Add("Description");
                ds.Tables[0].Columns.Add("UsedQuantity");
                ds.Tables[0].Columns.Add("tblTimeConversionGUIDs");
                return ds;
            }
        }
    }
}
