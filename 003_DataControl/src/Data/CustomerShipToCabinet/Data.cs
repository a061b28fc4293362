/*
 * Defines the cabinet entity, which extends the shared entity fields with installation, warranty,
 * reference and link fields. The DS getter takes basicDS and appends one column per added
 * property, in declaration order, so the DataSet has a column for every property.
 */
using System;
using System.Data;
using DataControl.Contracts;
using SQLite;

namespace DataControl.Data.CustomerShipToCabinet
{
    /// <summary>
    /// One cabinet installed at a customer ship-to, stored in CustomerShipToCabinetDB.db3.
    /// </summary>
    public class Data : BusinessEntityBase
    {
        public Data()
        {
        }

        public string Name { get; set; }
        public string tblCustomerShipToGUIDs { get; set; }
        public string Description { get; set; }
        public string tblServiceGUIDs { get; set; }
        public string tblProductGroupGUIDs { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string SerialNum { get; set; }
        public DateTime InstallDate { get; set; }
        public int ActualInstallDate { get; set; }
        public DateTime PartsWarrantyDate { get; set; }
        public DateTime LaborWarrantyDate { get; set; }
        public string RefNum { get; set; }
        public string MemoField { get; set; }
        public int ServiceAgreement { get; set; }

        /// <summary>
        /// Each of the fifteen added columns is created without a type, so ADO.NET gives it the
        /// string type. The names match the property names, so a new property needs a column added
        /// here as well.
        /// </summary>
        public static DataSet DS
        {
            get
            {
                DataSet ds = BusinessEntityBase.basicDS;
                // Adding a name the table already has throws DuplicateNameException, so none of
                // these names may repeat a basicDS column.
                ds.Tables[0].Columns.Add("Name");
                ds.Tables[0].Columns.Add("tblCustomerShipToGUIDs");
                ds.Tables[0].Columns.Add("Description");
                ds.Tables[0].Columns.Add("tblServiceGUIDs");
                ds.Tables[0].Columns.Add("tblProductGroupGUIDs");
                ds.Tables[0].Columns.Add("Make");
                ds.Tables[0].Columns.Add("Model");
                ds.Tables[0].Columns.Add("SerialNum");
                ds.Tables[0].Columns.Add("InstallDate");
                ds.Tables[0].Columns.Add("ActualInstallDate");
                ds.Tables[0].Columns.Add("PartsWarrantyDate");
                ds.Tables[0].Columns.Add("LaborWarrantyDate");
                ds.Tables[0].Columns.Add("RefNum");
                ds.Tables[0].Columns.Add("MemoField");
                ds.Tables[0].Columns.Add("ServiceAgreement");
                return ds;
            }
        }
    }
}
