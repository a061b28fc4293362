/*
 * Holds one grid entry of a form for SQLite storage, with Form marked as indexed, and exposes DS,
 * a DataSet table with one string column per field.
 */
using System;
using System.Data;
using SQLite;

namespace DataControl.Settings.FormGrid
{
    public class Data : Contracts.BusinessEntityBase
    {
        public Data() { }
        [Indexed]
        public String Form { get; set; }
        public string Grid { get; set; }
        public string tableName { get; set; }
        public string callsForm { get; set; }
        public int Ordered { get; set; }
        public int AddNotAllowed { get; set; }

        public static DataSet DS
        {
            get
            {
                // These columns are tableName and callsForm in lower camel case, which
                // FormGrid.Manager.GetDS writes. The XML import there reads capitalised element
                // names instead.
                DataSet FormGridDS = basicDS;
                FormGridDS.Tables[0].Columns.Add("Form");
                FormGridDS.Tables[0].Columns.Add("Grid");
                FormGridDS.Tables[0].Columns.Add("tableName");
                FormGridDS.Tables[0].Columns.Add("callsForm");
                FormGridDS.Tables[0].Columns.Add("Ordered");
                FormGridDS.Tables[0].Columns.Add("AddNotAllowed");

                return FormGridDS;
            }
        }
    }
}
