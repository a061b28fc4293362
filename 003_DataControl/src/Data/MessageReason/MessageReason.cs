/*
 * Keeps records that each carry one indexed Message string besides the shared GUIDs and audit
 * fields, in MessageReasonDB.db3. Repository owns a single Database, opened through its static
 * constructor, and that Database makes the table on open; Repository's static methods forward to
 * it. Manager wraps Repository: reads are copied into lists, and CreateDS turns lists into
 * DataSets. Manager's save merges one XML row into the record with the same GUIDs or into a new
 * one, optionally guarded by a sync date check.
 */
using System;
using System.Collections.Generic;
using SQLite;
using DataControl.Contracts;
using System.Data;
using System.Xml;
using System.IO;

namespace DataControl.Data.MessageReason
{
    public class Data:DataControl.Contracts.BusinessEntityBase
    {
        public Data()
            : base()
        {
        }

        [Indexed]
        public string Message { get; set; }

        /// <summary>
        /// Each read starts from basicDS and adds a Message column, the one key beyond the base
        /// columns that CreateDS sets.
        /// </summary>
        public new static DataSet DS
        {

            get
            {
                DataSet myDS = DataControl.Contracts.BusinessEntityBase.basicDS;
                myDS.Tables[0].Columns.Add("Message");
                return myDS;
            }
        }

    }

    public class Database : DataControl.Contracts.Database
    {
        public Database(string path)
            : base(path)
        {
            // The table is made as soon as the database object exists, before any read or write.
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

            // GetDS("", "", "") lands here and returns every record; any other field name is used
            // as a filter together with strValue and strOrderBy.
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
        /// Returns the records the database reports as changed between p_dtStart and p_dtMax, in
        /// the same DataSet shape as GetDS.
        /// </summary>
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        private static DataSet CreateDS(IList<Data> datarets)
        {
            DataSet dsRet = Data.DS;

            // One new row per record, in list order; with no records the returned table is empty
            // but keeps all its columns.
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
                dr["Message"] = datarets[i].Message;

                dsRet.Tables[0].Rows.Add(dr);
            }

            return dsRet;
        }

        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            // The first record with matching GUIDs is updated; when none matches, a fresh Data is
            // filled instead. GUIDs is read outside any try, so a row without it throws.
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

            // With blnSync false the incoming row always overwrites; with it true, a false
            // CompareSyncDates result ends the call early and nothing is saved.
            if (blnSync)
            {
                if (!CommonFunctions.CompareSyncDates(data, xmlNodeRow))
                {
                    return data;
                }
            }


            data.GUIDs = xmlNodeRow["GUIDs"].InnerText;

            // Every later field is optional: a missing element or an unparsable date leaves the
            // property as it was. For example, a CreateDateTime of "not a date" makes
            // DateTime.Parse throw, and the catch keeps the old value.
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
                data.Message = xmlNodeRow["Message"].InnerText;
            }
            catch { }
            // blnSync is passed on to the database save, and the entity is returned whatever count
            // that save reports.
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

        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            // Wrapping the enumerable in a List runs the query so the caller can index and count
            // the result.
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
    /// A single instance, built by the static constructor, holds the Database for
    /// MessageReasonDB.db3; the first access to any static member triggers that open.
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

        public static string DatabaseFilePath
        {
            get
            {
                // The path is recomputed on each read; only the file name differs from the other
                // stores.
                var sqliteFilename = "MessageReasonDB.db3";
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
