/*
 * Stores preset message texts in their own SQLite file and moves them between that file, ADO.NET
 * DataSets and XML rows. Manager forwards every query and save to Repository, whose single static
 * instance holds the only Database, so all callers share one connection to that file. Queries are
 * copied into lists and then laid out row by row by CreateDS under the schema from Data.DS. save
 * finds the stored row by GUIDs, may stop at the sync date check, copies each readable XML field
 * and writes the item back.
 */
using System;
using System.Data;
using System.Xml;
using SQLite;
using System.IO;
using System.Collections;
using DataControl.Contracts;

using System.Collections.Generic;

namespace DataControl.Data.MessagesPreSet
{
    /// <summary>
    /// Row type holding one preset message text on top of the audit fields inherited from the base
    /// class.
    /// </summary>
    public class Data : BusinessEntityBase
    {
        public Data()
        {
        }

        /// <summary>
        /// Indexed tells the SQLite library to create an index on Message when the table is built.
        /// </summary>
        [Indexed]
        public string Message
        {
            get;
            set;
        }

        /// <summary>
        /// Base set plus a single Message column, typed string, in its first table; CreateDS writes
        /// exactly these base and Message columns.
        /// </summary>
        public new static DataSet DS
        {
            get
            {
                DataSet ds = BusinessEntityBase.basicDS;
                ds.Tables[0].Columns.Add("Message");
                return ds;
            }
        }
    }

    public class Database : DataControl.Contracts.Database
    {

        /// <summary>
        /// Opens the file through the base constructor, then calls CreateTable for the preset row
        /// so queries find the table.
        /// </summary>
        public Database(string path) 
            : base(path)
        {
            CreateTable<DataControl.Data.MessagesPreSet.Data>();
        }
    }

    public static class Manager
    {
        /// <summary>
        /// Only an empty strField lists every row, and then strValue and strOrderBy are unused.
        /// Null or any other name runs the filtered query, e.g. GetDS("Message", "Hello", "")
        /// returns rows whose Message matches.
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
        /// The range is handed unchanged to GetItemsChanged, which decides how the two bounds are
        /// matched.
        /// </summary>
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        /// <summary>
        /// Appends one row per item in the order given; zero items yield only the empty schema.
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
                dr["Message"] = datarets[i].Message;
                ds.Tables[0].Rows.Add(dr);
            }

            return ds;
        }

        /// <summary>
        /// Loads the item stored under the row's GUIDs or starts a new one, applies the XML values
        /// and saves it, returning the item in both the saved and skipped cases.
        /// </summary>
        public static Data save(XmlNode xmlNodeRow, Boolean blnSync)
        {
            // A row without a GUIDs element throws here, since no try guards this read. The lookup
            // is ordered by Message, and the first match is the one edited.
            IList<Data> items = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "Message");
            Data dataItem = null;

            if (items == null || items.Count == 0)
            {
                dataItem = new Data();
            }
            else
            {
                dataItem = items[0];
            }

            // When syncing, CompareSyncDates returning false ends the call before any field is
            // copied or saved.
            if (blnSync)
            {
                if (CommonFunctions.CompareSyncDates(dataItem, xmlNodeRow) == false)
                {
                    return dataItem;
                }
            }

            dataItem.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Per-field try blocks mean one bad or absent value only leaves that property as it
            // was. Dates and Inactive are parsed with the current culture.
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
            try { dataItem.Message = xmlNodeRow["Message"].InnerText; }
            catch { }

            // The return value of SaveData is not used.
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
        /// Wrapping in a new List enumerates the repository result at once.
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
    /// The type initializer creates the sole instance on first static access, storing the path in
    /// dbLocation and opening the database. A failure there becomes a TypeInitializationException
    /// on every later access.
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
        /// Built anew each time from the Personal folder and the preset database file name.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                string sqliteFilename = "MessagesPreSetDB.db3";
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
