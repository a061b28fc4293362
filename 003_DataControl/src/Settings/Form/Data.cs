/*
 * Holds one form record for SQLite storage, with Form marked as indexed, and exposes DS, a DataSet
 * whose first table gets one string column per field.
 */
using System;
using System.Data;
using SQLite;

namespace DataControl.Settings.Form
{
    public class Data : Contracts.BusinessEntityBase
    {
        public Data() { }
        [Indexed]
        public String Form { get; set; }
        public string frmName { get; set; }
        public string tableName { get; set; }
        public string ParentTable { get; set; }
        public string helpFile { get; set; }
        public int PasswordType { get; set; }
        public string HandheldTicket { get; set; }
        public int CustomText { get; set; }   // 0 = False, 1=True

        public static DataSet DS
        {
            get
            {
                // These names must match the keys that Manager.GetDS writes, or the row assignment
                // fails. ParentTable appears there as "parentTable", and name-only Columns.Add
                // makes PasswordType and CustomText text columns.
                DataSet FormDS = basicDS;
                FormDS.Tables[0].Columns.Add("Form");
                FormDS.Tables[0].Columns.Add("frmName");
                FormDS.Tables[0].Columns.Add("tableName");
                FormDS.Tables[0].Columns.Add("parentTable");
                FormDS.Tables[0].Columns.Add("helpFile");
                FormDS.Tables[0].Columns.Add("PasswordType");
                FormDS.Tables[0].Columns.Add("HandheldTicket");
                FormDS.Tables[0].Columns.Add("CustomText");                

                return FormDS;
            }
        }
    }
}
