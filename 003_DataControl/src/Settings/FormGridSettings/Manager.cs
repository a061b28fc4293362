/*
 * Static access point for grid-column settings. It passes reads, saves and deletes to Repository,
 * turns records into a DataSet for grid binding, and imports one record at a time from XML. GetDS
 * and save both call the wrapper methods below, so every access goes through the single Repository
 * instance and its own database file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace DataControl.Settings.FormGridSettings
{
    public static class Manager
    {
        // NOTE - Use this to retrieve a dataset to be assigned to Grid.DataSource
        public static DataSet GetDS(String strField, String strValue, String strOrderBy)
        {

            // Only an exactly empty strField lists all records; null or other text takes the
            // filtered path. The id and GUIDs columns written below are not added by Data.DS, so
            // they must come from basicDS.
            IList<Data> localDatas = null;
            if (strField == "")
            {
                localDatas = DataControl.Settings.FormGridSettings.Manager.GetDatas();
            }
            else
            {
                localDatas = DataControl.Settings.FormGridSettings.Manager.GetDatas(strField, strValue, strOrderBy);
            }
            DataSet objDS = FormGridSettings.Data.DS;
            for (int i = 0; i < localDatas.Count; i++)
            {
                DataRow row = objDS.Tables[0].NewRow();
                row["id"] = localDatas[i].id;
                row["GUIDs"] = localDatas[i].GUIDs;
                row["Form"] = localDatas[i].Form;
                row["Grid"] = localDatas[i].Grid;
                row["Ordered"] = localDatas[i].Ordered;
                row["FieldName"] = localDatas[i].FieldName;
                row["ColHeader"] = localDatas[i].ColHeader;
                row["ColWidth"] = localDatas[i].ColWidth;
                row["FieldType"] = localDatas[i].FieldType;
                row["CustomText"] = localDatas[i].CustomText;
                objDS.Tables[0].Rows.Add(row);
            }
            return objDS;
        }

        // For Import Data
        public static Data save(XmlNode xmlNodeRow)
        {
            // Finds a stored record by the GUIDs element. Without that element, InnerText is read
            // on null and the import throws before saving anything.
            var dbDatas = DataControl.Settings.FormGridSettings.Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            Data dbData = null;
            // When a record is found it is updated in place, so any element missing from the XML
            // leaves that stored value untouched.
            if (dbDatas == null || dbDatas.Count == 0)
            {
                dbData = new Data();
            }
            else
            {
                dbData = dbDatas[0];
            }

            dbData.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Every field sits in its own try. A missing element, or a date or number the current
            // culture cannot parse, leaves just that field as it was.
            try { dbData.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText); }
            catch { }
            try { dbData.CreateUser = xmlNodeRow["CreateUser"].InnerText; }
            catch { }
            try { dbData.CreateMachine = xmlNodeRow["CreateMachine"].InnerText; }
            catch { }
            try { dbData.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText); }
            catch { }
            try { dbData.ChangeUser = xmlNodeRow["ChangeUser"].InnerText; }
            catch { }
            try { dbData.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText; }
            catch { }
            try { dbData.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText); }
            catch { }
            try { dbData.Form = xmlNodeRow["Form"].InnerText; }
            catch { }
            try { dbData.Grid = xmlNodeRow["Grid"].InnerText; }
            catch { }
            // Ordered and ColWidth go through int.Parse, so text such as "12.5" or an empty
            // element keeps the previous value.
            try { dbData.Ordered = int.Parse(xmlNodeRow["Ordered"].InnerText); }
            catch { }
            try { dbData.FieldName = xmlNodeRow["FieldName"].InnerText; }
            catch { }
            try { dbData.ColHeader = xmlNodeRow["ColHeader"].InnerText; }
            catch { }
            try { dbData.ColWidth = int.Parse(xmlNodeRow["ColWidth"].InnerText); }
            catch { }
            try { dbData.FieldType = xmlNodeRow["FieldType"].InnerText; }
            catch { }
            // CustomText is copied as text with no parsing, so any content is accepted.
            try { dbData.CustomText = xmlNodeRow["CustomText"].InnerText; }
            catch { }

            DataControl.Settings.FormGridSettings.Manager.SaveData(dbData);

            return dbData;
        }

        #region Boilerplate code
        /// <summary>
        /// Calls GetDS with an empty field name, so all records are included.
        /// </summary>
        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }

        public static Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }

        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            // Copies the repository's enumerable into a fresh List the caller owns.
            return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static IList<Data> GetDatas()
        {
            return new List<Data>(Repository.GetDatas());
        }

        public static int SaveData(Data item)
        {
            return Repository.SaveData(item);
        }

        public static int DeleteData(Data item)
        {
            return Repository.DeleteData(item);
        }
        #endregion
    }
}
