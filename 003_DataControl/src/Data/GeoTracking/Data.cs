/*
 * Entity for a tracked geographic point: decimal coordinates, a type string and two GUIDs links,
 * plus the base entity fields, with DS supplying the matching DataSet schema.
 */
using SQLite;
using System.Data;
using DataControl.Data.GeoTracking;


namespace DataControl.Data.GeoTracking
{
    public class Data : DataControl.Contracts.BusinessEntityBase
    {
        public Data()
        {
        }
        /// <summary>
        /// The SQLite Indexed attribute puts a table index on Latitude only; Longitude is not
        /// indexed.
        /// </summary>
        [Indexed]
        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }

        public string tblSourceGUIDs { get; set; }

        public string GeoType { get; set; }

        public string tblSynchronizeGUIDs { get; set; }

        /// <summary>
        /// Adds the five point columns by name only, which makes them string-typed, and
        /// Manager.CreateDS writes rows using exactly these names.
        /// </summary>
        public static DataSet DS
        {
            get
            {
                DataSet ds = basicDS;

                ds.Tables[0].Columns.Add("Latitude");
                ds.Tables[0].Columns.Add("Longitude");
                ds.Tables[0].Columns.Add("tblSourceGUIDs");
                ds.Tables[0].Columns.Add("GeoType");
                ds.Tables[0].Columns.Add("tblSynchronizeGUIDs");
                return ds;
            }
        }
    }

}
