/*
 * Gives static access to one store of Data records kept in a SQLite file under the user's personal
 * folder. The static constructor makes the only Repository, whose constructor works out the file
 * path and opens a Database on it. Every public method forwards to that shared db, so the first
 * use of any static member is what opens the file.
 */
using System;
using System.Collections.Generic;

using System.IO;

using DataControl.Contracts;

namespace DataControl.Data.CustomerProductsDoNotSell
{
    public class Repository
    {
        Database db;

        protected static string dbLocation;
        protected static Repository me;

        /// <summary>
        /// Runs once, before the first use of any static member, so all callers share this one
        /// instance and its database.
        /// </summary>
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
        /// Computed on each read; the constructor keeps one result in dbLocation.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "CustomerProductsDoNotSell.db3";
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
