/*
 * Reads and writes type code rows, each with Code, Description and an integer PaymentRequred plus
 * the audit fields, through a SQLite file of their own, in DataSet or XML form. Manager passes
 * every query and save to Repository, whose single static instance owns the one Database shared by
 * all callers. Queries are copied into lists, and CreateDS then writes each item as a row under
 * the schema from Data.DS. save picks the stored row by GUIDs, lets the sync date check stop it
 * when syncing, copies each readable XML field and saves.
 */
using System;
using System.Data;
using System.Xml;
using SQLite;
using System.IO;
using System.Collections;
using DataControl.Contracts;
using System.Collections.Generic;

namespace DataControl.Data.TypeCode
{
    public static class Manager
    {
        /// <summary>
        /// Only strField == "" returns all rows, and then strValue and strOrderBy play no part.
        /// Null or a field name takes the filtered query, so GetDS("Code", "A1", "") returns the
        /// rows whose Code is A1.
        /// </summary>
        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;
            if (strField == "")
            {
                datarets = GetDatas();
            }
            else
            {
                datarets = GetDatas(strField, strValue, strOrderBy);
            }

            return CreateDS(datarets);
        }
        
        /// <summary>
        /// Hands the range to GetItemsChanged unchanged, leaving the bound comparison to it.
        /// </summary>
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        /// <summary>
        /// One row per item, appended in list order; with no items the set keeps only its columns.
        /// Data.DS must define Code, Description and PaymentRequred, or the row indexer throws.
        /// </summary>
        private static DataSet CreateDS(IList<Data> datarets)
        {
            DataSet ds = Data.DS;

            for (int i = 0; i < datarets.Count; i++)
            {
                DataRow dr = ds.Tables[0].NewRow();
                dr["id"] = datarets[i].id;
                dr["GUIDs"] = datarets[i].GUIDs;
                dr["CreateDateTime"] = datarets[i].CreateDateTime;
                dr["CreateUser"] = datarets[i].CreateUser;
                dr["CreateMachine"] = datarets[i].CreateMachine;
                dr["ChangeDateTime"] = datarets[i].ChangeDateTime;
                dr["ChangeUser"] = datarets[i].ChangeUser;
                dr["ChangeMachine"] = datarets[i].ChangeMachine;
                dr["Inactive"] = datarets[i].Inactive;
                dr["Code"] = datarets[i].Code;
                dr["Description"] = datarets[i].Description;
                dr["PaymentRequred"] = datarets[i].PaymentRequred;
                ds.Tables[0].Rows.Add(dr);
            }

            return ds;
        }

        /// <summary>
        /// Creates or updates one type code from an XML row and returns the item, whether it was
        /// stored or skipped.
        /// </summary>
        public static Data save(XmlNode xmlNodeRow, Boolean blnSync)
        {
            // A missing GUIDs element throws at this unguarded read. Matches come back ordered by
            // Code, and the first one is edited.
            IList<Data> items = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "Code");
            Data dataItem = null;

            if (items == null || items.Count == 0)
            {
                dataItem = new Data();
            }
            else
            {
                dataItem = items[0];
            }

            // When syncing, a false CompareSyncDates returns the current item without copying
            // fields or saving.
            if (blnSync)
            {
                if (CommonFunctions.CompareSyncDates(dataItem, xmlNodeRow) == false)
                {
                    return dataItem;
                }
            }

            dataItem.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each field is read in its own try, so a missing element or unparsable value keeps
            // that property's prior value and the others still load. Dates, Inactive and
            // PaymentRequred parse with the current culture.
            try { dataItem.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText); }
            catch { }
            try { dataItem.CreateUser = xmlNodeRow["CreateUser"].InnerText; }
            catch { }
            try { dataItem.CreateMachine = xmlNodeRow["CreateMachine"].InnerText; }
            catch { }
            try { dataItem.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText); }
            catch { }
            try { dataItem.ChangeUser = xmlNodeRow["ChangeUser"].InnerText; }
            catch { }
            try { dataItem.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText; }
            catch { }
            try { dataItem.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText); }
            catch { }
            try { dataItem.Code = xmlNodeRow["Code"].InnerText; }
            catch { }
            try { dataItem.Description = xmlNodeRow["Description"].InnerText; }
            catch { }
            try { dataItem.PaymentRequred = int.Parse(xmlNodeRow["PaymentRequred"].InnerText); }
            catch { }
            
            // The result of SaveData is ignored.
            SaveData(dataItem, blnSync);

            return dataItem;
        }

        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }
        public static Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }

        /// <summary>
        /// Building a List enumerates the repository query now and returns a countable copy.
        /// </summary>
        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static IList<Data> GetDatas()
        {
            return new List<Data>(Repository.GetDatas());
        }

        public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax));
        }

        public static int SaveData(Data item)
        {
            return Repository.SaveData(item);
        }

        public static int SaveData(Data item, bool blnSync)
        {
            return Repository.SaveData(item, blnSync);
        }

        public static int DeleteData(Data item)
        {
            return Repository.DeleteData(item);
        }
    }

    /// <summary>
    /// The first use of any static member runs the static constructor, which creates the sole
    /// instance, sets dbLocation and opens the type code database. If that fails, a
    /// TypeInitializationException is thrown and the type cannot be used afterwards.
    /// </summary>
    public class Repository
    {
        private Database db;
        protected static string dbLocation;
        protected static Repository me;

        static Repository()
        {
            me = new Repository();
        }

        protected Repository()
        {
            dbLocation = DatabaseFilePath;
            db = new Database(dbLocation);
        }

        /// <summary>
        /// Recomputed on each call from the Personal folder and the type code file name.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                string sqliteFilename = "TypeCodeDB.db3";
                string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string path = Path.Combine(documentsPath, sqliteFilename);
                return path;
            }
        }

        public static Data GetDatas(int id)
        {
            return me.db.GetItem<Data>(id);
        }

        public static IEnumerable<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return me.db.GetItems<Data>(strField, strValue, strOrderBy);
        }

        public static IEnumerable<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return me.db.GetItems<Data>(strField, strValue, strOrderBy);
        }

        public static IEnumerable<Data> GetDatas()
        {
            return me.db.GetItems<Data>();
        }

        public static IEnumerable<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return me.db.GetItemsChanged<Data>(p_dtStart, p_dtMax);
        }

        public static int SaveData(Data item)
        {
            return me.db.SaveItem<Data>(item);
        }

        public static int SaveData(Data item, bool blnSync)
        {
            return me.db.SaveItem<Data>(item, blnSync);
        }

        public static int DeleteData(Data item)
        {
            return me.db.DeleteItem<Data>(item);
        }
    }
}
