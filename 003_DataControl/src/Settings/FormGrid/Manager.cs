/*
 * Static access point for form-grid records. It wraps Repository for reading, saving and deleting,
 * fills a DataSet for grid binding, and imports one record per XML row. Both GetDS and save use
 * the wrapper methods below, so all access reaches the single shared Repository and its database
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace DataControl.Settings.FormGrid
{
    public static class Manager
    {
        // NOTE - Use this to retrieve a dataset to be assigned to Grid.DataSource
        public static DataSet GetDS(String strField, String strValue, String strOrderBy)
        {

            // An empty strField lists every record, while null or any other text uses the filtered
            // query. The id and GUIDs keys come from the columns basicDS supplies, since Data.DS
            // does not add them.
            IList<Data> localDatas = null;
            if (strField == "")
            {
                localDatas = DataControl.Settings.FormGrid.Manager.GetDatas();
            }
            else
            {
                localDatas = DataControl.Settings.FormGrid.Manager.GetDatas(strField, strValue, strOrderBy);
            }
            DataSet objDS = FormGrid.Data.DS;
            for (int i = 0; i < localDatas.Count; i++)
            {
                DataRow row = objDS.Tables[0].NewRow();
                row["id"] = localDatas[i].id;
                row["GUIDs"] = localDatas[i].GUIDs;
                row["Form"] = localDatas[i].Form;
                row["Grid"] = localDatas[i].Grid;
                row["tableName"] = localDatas[i].tableName;
                row["callsForm"] = localDatas[i].callsForm;
                row["Ordered"] = localDatas[i].Ordered;
                row["AddNotAllowed"] = localDatas[i].AddNotAllowed;
                objDS.Tables[0].Rows.Add(row);
            }
            return objDS;
        }

        // For Import Data
        public static Data save(XmlNode xmlNodeRow)
        {
            // A missing GUIDs element means InnerText is read on null, so the import throws before
            // saving.
            var dbDatas = DataControl.Settings.FormGrid.Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            Data dbData = null;
            // An existing record is updated in place, so fields absent from the XML keep their
            // stored values.
            if (dbDatas == null || dbDatas.Count == 0)
            {
                dbData = new Data();
            }
            else
            {
                dbData = dbDatas[0];
            }

            dbData.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each field has its own try, so a missing element or text that the culture-dependent
            // parse rejects leaves only that field unchanged.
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
            // TableName and CallsForm are read with capitals, and XmlNode name lookup is
            // case-sensitive. Elements spelled tableName or callsForm, as the DataSet columns are,
            // are therefore not picked up.
            try { dbData.tableName = xmlNodeRow["TableName"].InnerText; }
            catch { }
            try { dbData.callsForm = xmlNodeRow["CallsForm"].InnerText; }
            catch { }
            try { dbData.Ordered = int.Parse(xmlNodeRow["Ordered"].InnerText); }
            catch { }
            try { dbData.AddNotAllowed = int.Parse(xmlNodeRow["AddNotAllowed"].InnerText); }
            catch { }

            DataControl.Settings.FormGrid.Manager.SaveData(dbData);

            return dbData;
        }

        #region Boilerplate code
        /// <summary>
        /// Passing an empty field name returns all records.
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
            // Wraps the repository's result in a new List the caller can index and change.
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
