/*
 * Static entry point for form records. It reads, saves and deletes them through Repository, copies
 * them into a DataSet for grid binding, and imports single rows from XML. GetDS and save both go
 * through the GetDatas and SaveData wrappers below, so every read and write reaches the one shared
 * Repository instance and its database file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace DataControl.Settings.Form
{
    public static class Manager
    {
        // NOTE - Use this to retrieve a dataset to be assigned to Grid.DataSource
        public static DataSet GetDS(String strField, String strValue, String strOrderBy)
        {

            // Only an empty strField selects all rows; any other value, null included, goes to the
            // filtered query. The id and GUIDs keys are not added by Data.DS, so this loop relies
            // on basicDS having supplied them.
            IList<Data> localDatas = null;
            if (strField == "")
            {
                localDatas = DataControl.Settings.Form.Manager.GetDatas();
            }
            else
            {
                localDatas = DataControl.Settings.Form.Manager.GetDatas(strField, strValue, strOrderBy);
            }
            DataSet objDS = Form.Data.DS;
            for (int i = 0; i < localDatas.Count; i++)
            {
                DataRow row = objDS.Tables[0].NewRow();
                row["id"] = localDatas[i].id;
                row["GUIDs"] = localDatas[i].GUIDs;
                row["Form"] = localDatas[i].Form;
                row["frmName"] = localDatas[i].frmName;
                row["tableName"] = localDatas[i].tableName;
                row["parentTable"] = localDatas[i].ParentTable;
                row["helpFile"] = localDatas[i].helpFile;
                row["PasswordType"] = localDatas[i].PasswordType;
                row["HandheldTicket"] = localDatas[i].HandheldTicket;
                row["CustomText"] = localDatas[i].CustomText;
                objDS.Tables[0].Rows.Add(row);
            }
            return objDS;
        }

        // For Import Data
        public static Data save(XmlNode xmlNodeRow)
        {
            // Matches an existing record by its GUIDs element. If that element is missing,
            // InnerText is read on null and the import throws before anything is saved.
            var dbDatas = DataControl.Settings.Form.Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            Data dbData = null;
            // Reusing the stored record keeps its current values for any element the XML lacks,
            // while a new record keeps type defaults.
            if (dbDatas == null || dbDatas.Count == 0)
            {
                dbData = new Data();
            }
            else
            {
                dbData = dbDatas[0];
            }

            dbData.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each field is read in its own try, so a missing element, or text that DateTime.Parse
            // or int.Parse rejects, skips only that field. Parsing uses the current culture.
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
            try { dbData.frmName = xmlNodeRow["frmName"].InnerText; }
            catch { }
            try { dbData.tableName = xmlNodeRow["tableName"].InnerText; }
            catch { }
            // The element read is parentTable in lower camel case, and XmlNode name lookups match
            // case exactly.
            try { dbData.ParentTable = xmlNodeRow["parentTable"].InnerText; }
            catch { }
            try { dbData.helpFile = xmlNodeRow["helpFile"].InnerText; }
            catch { }
            try { dbData.PasswordType = int.Parse(xmlNodeRow["PasswordType"].InnerText); }
            catch { }
            try { dbData.HandheldTicket = xmlNodeRow["HandheldTicket"].InnerText; }
            catch { }
            try { dbData.CustomText = int.Parse(xmlNodeRow["CustomText"].InnerText); }
            catch { }

            // SaveData's return value is dropped, and the record object itself is handed back.
            DataControl.Settings.Form.Manager.SaveData(dbData);

            return dbData;
        }

        #region Boilerplate code
        /// <summary>
        /// An empty field name makes GetDS include all records.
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
            // Copies the repository's enumerable into a new List that the caller owns and can
            // index.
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
