/*
 * Holds one shared Repository whose Database opens HandheldRoutingDB.db3 in the personal folder.
 * Every static read, save and delete is forwarded to that Database for the routing Data type. The
 * static constructor builds the instance the first time any static member is used, and the
 * instance constructor sets dbLocation before opening the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DataControl.Contracts;

namespace DataControl.Data.HandheldRouting
{
    public class Repository
    {
        private Database db;
        protected static string dbLocation;
        protected static Repository me;

        /// <summary>
        /// If opening the database throws here, the type is left unusable and every later use of
        /// Repository throws TypeInitializationException.
        /// </summary>
        static Repository()
        {
            me = new Repository();
        }

        protected Repository()
        {
            // set the db location
            dbLocation = DatabaseFilePath;

            // open the db
            db = new Database(dbLocation);
        }

        /// <summary>
        /// Computed on each get, so it reflects the personal folder at call time. Only the value
        /// read while the shared instance is built decides which file is opened.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "HandheldRoutingDB.db3";
                string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // Documents folder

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
        public static IEnumerable<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax, string p_strOrder)
        {
            return me.db.GetItemsChanged<Data>(p_dtStart, p_dtMax, p_strOrder);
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
