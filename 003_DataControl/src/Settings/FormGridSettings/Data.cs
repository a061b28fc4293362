/*
 * Holds one grid-column setting of a form for SQLite storage, with Form marked as indexed, and
 * exposes DS, a DataSet table with one column per field.
 */
using System;
using System.Data;
using SQLite;

namespace DataControl.Settings.FormGridSettings
{
    public class Data : Contracts.BusinessEntityBase
    {
        public Data() { }
        [Indexed]
        public String Form { get; set; }
        public string Grid { get; set; }
        public int Ordered { get; set; }
        public string FieldName { get; set; }
        public string ColHeader { get; set; }
        public int ColWidth { get; set; }
        public string FieldType { get; set; }
        /// <summary>
        /// CustomText is a string here, unlike the int CustomText on Settings.Form.Data, so the
        /// import copies it without parsing.
        /// </summary>
        public string CustomText { get; set; }

        public static DataSet DS
        {
            get
            {
                // Name-only Columns.Add makes string columns, so Ordered and ColWidth show as
                // text. The names must match the keys FormGridSettings.Manager.GetDS writes.
                DataSet FormGridSettingsDS = basicDS;
                FormGridSettingsDS.Tables[0].Columns.Add("Form");
                FormGridSettingsDS.Tables[0].Columns.Add("Grid");
                FormGridSettingsDS.Tables[0].Columns.Add("Ordered");
                FormGridSettingsDS.Tables[0].Columns.Add("FieldName");
                FormGridSettingsDS.Tables[0].Columns.Add("ColHeader");
                FormGridSettingsDS.Tables[0].Columns.Add("ColWidth");
                FormGridSettingsDS.Tables[0].Columns.Add("FieldType");
                FormGridSettingsDS.Tables[0].Columns.Add("CustomText");

                return FormGridSettingsDS;
            }
        }
    }
}
