/*
 * Keeps card types, each with a name, a description and the shared audit fields, in their own
 * SQLite file, and turns them into ADO.NET DataSets or fills them from XML rows. Manager is the
 * public entry point. Its query and save methods pass straight to Repository, whose single static
 * instance owns the one Database and is shared by every caller. Reads are copied into lists and
 * then turned into table rows by CreateDS. save looks a row up by GUIDs, lets a sync date check
 * veto the write when syncing, copies each XML field it can read and saves through the same
 * repository.
 */
using System;
using System.Data;
using System.Xml;
using SQLite;
using System.IO;
using System.Collections;
using DataControl.Contracts;
using System.Collections.Generic;

namespace DataControl.Data.CardType
{
    /// <summary>
    /// Row type for the card type table. The base class supplies id, GUIDs, the create and change
    /// audit fields and Inactive, which CreateDS and save fill alongside Name and Description.
    /// </summary>
    public class Data : BusinessEntityBase
    {
        public Data()
        {
        }

        /// <summary>
        /// The SQLite library's Indexed attribute puts an index on this column when CreateTable
        /// builds the table.
        /// </summary>
        [Indexed]
        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string test
        {
            get;
            set;
        }

        /// <summary>
        /// Schema used by CreateDS: it takes the base set and adds the two card type columns to its
        /// first table. Columns added by name alone are string columns, and every column CreateDS
        /// writes must exist here or the row indexer throws.
        /// </summary>
        public new static DataSet DS
        {
            get
            {
                DataSet ds = BusinessEntityBase.basicDS;
                ds.Tables[0].Columns.Add("Name");
                ds.Tables[0].Columns.Add("Description");
                return ds;
            }
        }
    }

    /// <summary>
    /// Each instance opens the given path through the base class and then calls CreateTable for the
    /// card type row, so the table is in place before Repository queries it.
    /// </summary>
    public class Database : DataControl.Contracts.Database
    {
        public Database(string path) 
            : base(path)
        {
            CreateTable<DataControl.Data.CardType.Data>();
        }
    }

    public static class Manager
    {
        /// <summary>
        /// An empty strField returns every row and ignores strValue and strOrderBy. Any other
        /// value, null included, takes the filtered query: GetDS("", "x", "Name") returns all rows,
        /// while GetDS("Name", "Gold", "") asks for rows whose Name matches.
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
        /// Wraps the rows the database reports as changed between the two times; how the bounds are
        /// compared is up to GetItemsChanged.
        /// </summary>
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }
        
        /// <summary>
        /// Builds one row per item, in list order, under the schema from Data.DS; an empty list
        /// gives a set with columns and no rows. The lists passed in come from this class's
        /// GetDatas overloads, which always return new List copies, never null.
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
                dr["Name"] = datarets[i].Name;
                dr["Description"] = datarets[i].Description;
                ds.Tables[0].Rows.Add(dr);
            }

            return ds;
        }

        /// <summary>
        /// Inserts or updates one card type from an XML row and returns the item, whether or not it
        /// was written.
        /// </summary>
        public static Data save(XmlNode xmlNodeRow, Boolean blnSync)
        {
            // GUIDs is read outside any try, so the row must carry it: XmlNode's indexer gives
            // null for a missing child and InnerText then throws. When several rows share the
            // GUID, the first one returned is the one updated.
            IList<Data> items = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
            Data dataItem = null;

            if (items == null || items.Count == 0)
            {
                dataItem = new Data();
            }
            else
            {
                dataItem = items[0];
            }

            // When syncing, a false result from CompareSyncDates returns the stored or new item
            // unchanged and saves nothing.
            if (blnSync)
            {
                if (CommonFunctions.CompareSyncDates(dataItem, xmlNodeRow) == false)
                {
                    return dataItem;
                }
            }

            dataItem.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each field has its own try, so a missing element or unparsable text leaves only that
            // field at its earlier value (defaults for a new item) while the rest still load.
            // DateTime.Parse uses the current culture here.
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
            try { dataItem.Name = xmlNodeRow["Name"].InnerText; }
            catch { }
            try { dataItem.Description = xmlNodeRow["Description"].InnerText; }
            catch { }

            // The count from SaveData is dropped; callers get the item itself.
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
        /// Copying into a List runs the query now, so callers get a fixed, countable snapshot
        /// rather than a lazy sequence.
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
    /// The static constructor builds the single instance the first time any static member is used;
    /// that sets dbLocation and opens the database. If it throws, the runtime reports a
    /// TypeInitializationException and the type stays unusable.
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
        /// Recomputed on each call by joining the file name to the user's Personal folder.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                string sqliteFilename = "CardTypeDB.db3";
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
