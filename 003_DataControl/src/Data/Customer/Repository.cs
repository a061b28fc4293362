/*
 * Gives static access to one customer database connection. The static constructor builds a single
 * instance on first use, and that instance opens CustomerDB.db3 in the user's personal folder and
 * creates its table there. Every static method then forwards to that instance's Database object,
 * so all customer reads and writes go through one connection and its shared lock.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.IO;
using Environment = System.Environment;
using DataControl.Contracts;

namespace DataControl.Data.Customer
{
    public class Repository
    {
        #region Constructors
        static Repository()
        {
            // Runs once, before the first static member is used. Building the instance here opens
            // the file and prepares the table before any call can reach me.db.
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
        /// <summary>
        /// Per-instance field, but the static constructor only ever creates the one instance held
        /// in me.
        /// </summary>
        private global::DataControl.Data.Customer.Database db;
        protected static string dbLocation;
        protected static Repository me;
        #endregion
        #region Properties

        /// <summary>
        /// Recomputed on every get. Path.Combine puts the fixed file name under the personal
        /// folder.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                //This is the actual Database file that will be created and 
                //insert, update, and retrieve statements will be run against
                var dbName = "CustomerDB.db3";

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
        public static global::DataControl.Data.Customer.Data GetDatas(int id)
        {
            return me.db.GetItem<Data>(id);
        }
        /// <summary>
        /// Field and order text are checked against identifier patterns inside Database before they
        /// go into the SQL; invalid text throws ArgumentException.
        /// </summary>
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

        public static IEnumerable<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return (me.db.GetItemsChanged<Data>(p_dtStart,p_dtMax));
        }

        public static int SaveData(Data item)
        {
            return me.db.SaveItem<Data>(item);
        }
        public static int SaveData(Data item, bool blnSync)
        {
            return me.db.SaveItem<Data>(item,blnSync);
        }
        public static int DeleteData(Data item)
        {
            return me.db.DeleteItem<Data>(item);
        }
        #endregion
    }
}
