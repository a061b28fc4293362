/*
 * Gives static access to one settings database connection. The static constructor creates a single
 * instance on first use, and that instance opens ConfigDB.db3 in the user's personal folder and
 * creates its table. Each static method forwards to that instance's Database object.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.IO;
using Environment = System.Environment;
using DataControl.Contracts;

namespace DataControl.Settings.Config
{
    public class Repository
    {
        #region Constructors
        static Repository()
        {
            // Runs once, before any static member is used, so the file is open and the table
            // exists before the first query.
            me = new Repository();
        }

        protected Repository()
        {
            //Create Database File path
            dbLocation = DatabaseFilePath;

            // Create the connection
            db = new Database(dbLocation);
        }
        #endregion

        #region Variables
        private global::DataControl.Settings.Config.Database db;
        protected static string dbLocation;
        protected static Repository me;
        #endregion
        #region Properties

        /// <summary>
        /// Rebuilt on each get from the personal folder and the fixed file name.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                //This is the actual Database file that will be created and 
                //insert, update, and retrieve statements will be run against
                var dbName = "ConfigDB.db3";

                string personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                var path = System.IO.Path.Combine(personalFolder, dbName);

                return path;
            }
        }
        #endregion

        #region GET/SAVE/Delete Methods
        /// <summary>
        /// Returns null when no record has that id.
        /// </summary>
        public static global::DataControl.Settings.Config.Data GetDatas(int id)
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
            return (me.db.GetItems<Data>());
        }

        /// <summary>
        /// Calls the one-argument SaveItem, so saving is never in sync mode here. Stamps and a new
        /// GUIDs value are set locally.
        /// </summary>
        public static int SaveData(Data item)
        {
            return me.db.SaveItem<Data>(item);
        }
        public static int DeleteData(Data item)
        {
            return me.db.DeleteItem<Data>(item);
        }
        #endregion
    }
}
