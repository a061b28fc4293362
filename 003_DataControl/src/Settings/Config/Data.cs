/*
 * Describes a stored settings record: an indexed user name and password, handheld, company and
 * location codes, two URLs, two service names with 64-bit ports, last push and last pull times,
 * and an hour offset. The DS property extends the base DataSet template with one string column per
 * setting, for Manager to fill.
 */
using System;
using DataControl.Contracts;
using SQLite;
using System.Data;

namespace DataControl.Settings.Config
{
    public class Data : BusinessEntityBase
    {
        public Data() { }

        /// <summary>
        /// Indexed so that searching by UserName can use the index.
        /// </summary>
        [Indexed]
        public string UserName { get; set; }
        public string Password { get; set; }

        public string HHCode { get; set; }
        public string LocationName { get; set; }
        public string CompanyGUID { get; set; }
        public string CompanyCode { get; set; }
        public string LocationCode { get; set; }

        public string URLMain { get; set; }
        public string URLSecondary { get; set; }

        public string BLWSName { get; set; }
        /// <summary>
        /// Int64 port values are written into string DataSet columns by Manager.
        /// </summary>
        public Int64 BLWSPort { get; set; }

        public string SyncWSName { get; set; }
        public Int64 SyncWSPort { get; set; }

        public DateTime LastPush { get; set; }
        public DateTime LastPull { get; set; }
        /// <summary>
        /// Hour offset, in the same form as the offset Database subtracts from local time when it
        /// stamps records.
        /// </summary>
        public int TimeZoneDifference { get; set; }

        public static DataSet DS
        {
            get
            {
                // A new DataSet per get, so these added columns stay in this copy only.
                DataSet ds = BusinessEntityBase.basicDS;

                ds.Tables[0].Columns.Add("UserName");
                ds.Tables[0].Columns.Add("Password");
                ds.Tables[0].Columns.Add("HHCode");
                ds.Tables[0].Columns.Add("LocationName");
                // This column is named CompanyGUIDs while the property is CompanyGUID; Manager
                // maps one to the other explicitly.
                ds.Tables[0].Columns.Add("CompanyGUIDs");
                ds.Tables[0].Columns.Add("CompanyCode");
                ds.Tables[0].Columns.Add("LocationCode");

                ds.Tables[0].Columns.Add("URLMain");
                ds.Tables[0].Columns.Add("URLSecondary");

                ds.Tables[0].Columns.Add("BLWSName");
                ds.Tables[0].Columns.Add("BLWSPort");

                ds.Tables[0].Columns.Add("SyncWSName");
                ds.Tables[0].Columns.Add("SyncWSPort");

                ds.Tables[0].Columns.Add("LastPush");
                ds.Tables[0].Columns.Add("LastPull");
                ds.Tables[0].Columns.Add("TimeZoneDifference");

                return ds;
            }
        }

    }
}
