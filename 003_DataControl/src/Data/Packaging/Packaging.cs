/*
 * Keeps packaging entries, each with a name and a decimal price plus the audit fields, in a
 * dedicated SQLite file, and converts them to DataSets or fills them from XML rows. Calls go from
 * Manager to Repository, whose static single instance holds the one Database that every caller
 * shares. Queries are copied into lists and then handed to CreateDS, which lays each item out as a
 * row under Data.DS. save finds an existing row by GUIDs or makes a new one, lets the sync date
 * check stop it when syncing, reads each field it can and then stores the result.
 */
using System;
using System.Globalization;
using System.Data;
using System.Xml;
using SQLite;
using System.IO;
using System.Collections;
using DataControl.Contracts;
using System.Collections.Generic;

namespace DataControl.Data.Packaging
{
    /// <summary>
    /// Packaging row: a name and a decimal price on top of the base class's id, GUIDs, audit fields
    /// and Inactive.
    /// </summary>
    public class Data : BusinessEntityBase
    {
        public Data()
        {
        }

        /// <summary>
        /// Indexed makes the SQLite library index Name when the table is created.
        /// </summary>
        [Indexed]
        public string Name
        {
            get;
            set;
        }
                    
        public decimal Price
        {
            get;
            set;
        }

        /// <summary>
        /// Adds Name and Price to the first table of the base set. Both are added by name alone, so
        /// Price is a string column there, not a decimal one.
        /// </summary>
        public new static DataSet DS
        {
            get
            {
                DataSet ds = BusinessEntityBase.basicDS;
                ds.Tables[0].Columns.Add("Name");
                ds.Tables[0].Columns.Add("Price");
                return ds;
            }
        }
    }

    public class Database : DataControl.Contracts.Database
    {
        /// <summary>
        /// The base constructor opens the path, and CreateTable then sets up the packaging table
        /// before any query can reach it.
        /// </summary>
        public Database(string path) 
            : base(path)
        {
            CreateTable<DataControl.Data.Packaging.Data>();
        }
    }

    public static class Manager
    {
        /// <summary>
        /// With an empty strField, every row comes back and the other two arguments are ignored.
        /// Null or a column name runs the filtered query: GetDS("Name", "Box", "") looks for rows
        /// named Box.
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
        /// Passes both times unchanged to GetItemsChanged, whose rules decide which changed rows
        /// fall inside.
        /// </summary>
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        /// <summary>
        /// Produces one row per item, in list order; an empty list leaves just the column layout.
        /// The decimal Price is written into the string Price column.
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
                dr["Price"] = datarets[i].Price;
                ds.Tables[0].Rows.Add(dr);
            }

            return ds;
        }

        /// <summary>
        /// Inserts or updates one packaging entry from an XML row and returns the item, saved or
        /// not.
        /// </summary>
        public static Data save(XmlNode xmlNodeRow, Boolean blnSync)
        {
            // Reading GUIDs has no try around it, so a row without that element throws. If more
            // than one stored row matches, only the first is changed.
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

            // When syncing, a false CompareSyncDates hands back the item as loaded (or blank, if
            // new) without writing.
            if (blnSync)
            {
                if (CommonFunctions.CompareSyncDates(dataItem, xmlNodeRow) == false)
                {
                    return dataItem;
                }
            }

            dataItem.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each assignment is guarded separately, so a missing or malformed field leaves that
            // property untouched and the rest still apply. The date and Inactive parses use the
            // current culture, unlike Price below.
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
            // The price is read with a period as the decimal separator, as the server writes it.
            // On failure, Price keeps its earlier value, which is 0 for a new item.
            try { dataItem.Price = decimal.Parse(xmlNodeRow["Price"].InnerText, CultureInfo.InvariantCulture); }
            catch { }

            // The count from SaveData is discarded; the item is what callers receive.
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
        /// The new List forces the query to run immediately and gives callers an indexable copy.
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
    /// The static constructor creates the only instance on first use, which records dbLocation and
    /// opens the database file. An exception there surfaces as a TypeInitializationException and
    /// blocks the type from then on.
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
        /// Computed on every read by combining the Personal folder with the packaging database file
        /// name.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                string sqliteFilename = "PackagingDB.db3";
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
