/*
 * Stores records that pair a tblCustomerGUIDs value with a tblProductGUIDs value, on top of the
 * shared entity base with its GUIDs and create/change audit fields. Repository holds one Database
 * bound to CustomerProductsSellOnly.db3, and that Database creates the Data table when it opens.
 * Manager is the entry point: it turns Repository results into lists and copies them into DataSet
 * rows for callers that want tables. It also imports single XML rows by matching on GUIDs,
 * updating the matched record or inserting a new one.
 */
using System;
using System.Collections.Generic;
using SQLite;
using DataControl.Contracts;
using System.Data;
using System.Xml;
using System.IO;

namespace DataControl.Data.CustomerProductsSellOnly
{
    public class Data:DataControl.Contracts.BusinessEntityBase
    {
        public Data()
            : base()
        {
        }

        /// <summary>
        /// Indexed tells SQLite to build an index on this column when CreateTable makes the table.
        /// </summary>
        [Indexed]
        public string tblCustomerGUIDs { get; set; }
        public string tblProductGUIDs { get; set; }

        /// <summary>
        /// Hides the base DS: it takes basicDS and appends this type's two columns, whose names
        /// must match the keys CreateDS writes.
        /// </summary>
        public new static DataSet DS
        {

            get
            {
                DataSet myDS = DataControl.Contracts.BusinessEntityBase.basicDS;
                myDS.Tables[0].Columns.Add("tblCustomerGUIDs");
                myDS.Tables[0].Columns.Add("tblProductGUIDs");
                return myDS;
            }
        }

    }

    public class Database : DataControl.Contracts.Database
    {
        public Database(string path)
            : base(path)
        {
            // Creating the table here means it exists before Repository issues any query.
            CreateTable<Data>();
        }
    }

    public static class Manager
    {
        static Manager()
        {
        }

        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;

            // An empty field name means no filter, and strValue and strOrderBy are then ignored; a
            // null field name is not equal to "" and takes the filtered branch.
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
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        /// <summary>
        /// Adds one row per entity to the first table, in list order, and an empty list gives a
        /// table with columns but no rows. The list comes from Manager's GetDatas methods, which
        /// always return a new List, so it is never null here.
        /// </summary>
        private static DataSet CreateDS(IList<Data> datarets)
        {
            DataSet dsRet = Data.DS;

            for (int i = 0; i < datarets.Count; i++)
            {
                DataRow dr = dsRet.Tables[0].NewRow();

                dr["id"] = datarets[i].id;
                dr["GUIDs"] = datarets[i].GUIDs;
                dr["CreateDateTime"] = datarets[i].CreateDateTime;
                dr["CreateUser"] = datarets[i].CreateUser;
                dr["CreateMachine"] = datarets[i].CreateMachine;
                dr["ChangeDateTime"] = datarets[i].ChangeDateTime;
                dr["ChangeUser"] = datarets[i].ChangeUser;
                dr["ChangeMachine"] = datarets[i].ChangeMachine;
                dr["Inactive"] = datarets[i].Inactive;
                dr["tblCustomerGUIDs"] = datarets[i].tblCustomerGUIDs;
                dr["tblProductGUIDs"] = datarets[i].tblProductGUIDs;

                dsRet.Tables[0].Rows.Add(dr);
            }

            return dsRet;
        }

        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            // Looks the row up by its GUIDs text; this lookup is not inside a try, so a row
            // without a GUIDs element throws out of save.
            IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            Data data = null;

            if (datarets == null || datarets.Count == 0)
            {
                data = new Data();
            }
            else
            {
                data = datarets[0];
            }

            // In sync mode CompareSyncDates decides whether the incoming row may replace the
            // stored one; when it returns false the stored or new record is returned with no
            // change and no save.
            if (blnSync)
            {
                if (!CommonFunctions.CompareSyncDates(data, xmlNodeRow))
                {
                    return data;
                }
            }


            data.GUIDs = xmlNodeRow["GUIDs"].InnerText;

            // Each field is copied in its own try, so a missing element (the indexer yields null,
            // so InnerText throws) or a bad value skips only that field. For example, an Inactive
            // value of "yes" makes int.Parse throw, and Inactive keeps its earlier value.
            try
            {
                data.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            }
            catch { }

            try
            {
                data.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            }
            catch { }

            try
            {
                data.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
            }
            catch { }

            try
            {
                data.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            }
            catch { }

            try
            {
                data.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            }
            catch { }


            try
            {
                data.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            }
            catch { }

            try
            {
                data.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText);
            }
            catch { }

            try
            {
                data.tblCustomerGUIDs = xmlNodeRow["tblCustomerGUIDs"].InnerText;
            }
            catch { }

            try
            {
                data.tblProductGUIDs = xmlNodeRow["tblProductGUIDs"].InnerText;
            }
            catch { }
            // The count returned by SaveData is discarded; save returns the entity itself.
            SaveData(data, blnSync);

            return data;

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
        /// Copying into a List runs the query once and gives CreateDS and save the Count and
        /// indexer they use.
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
    /// The static constructor builds the only Repository. Its constructor works out the file path
    /// and opens the Database, which creates the table, so the first call to any static member does
    /// that work.
    /// </summary>
    public class Repository
    {
        Database db;

        protected static string dbLocation;
        protected static Repository me;

        static Repository()
        {
            me = new Repository();
        }

        protected Repository()
        {
            // create database
            dbLocation = DatabaseFilePath;
            db = new Database(dbLocation);
        }

        /// <summary>
        /// Rebuilt on every read from the personal folder and a fixed file name.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "CustomerProductsSellOnly.db3";
                string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                var path = Path.Combine(documentsPath, sqliteFilename);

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
