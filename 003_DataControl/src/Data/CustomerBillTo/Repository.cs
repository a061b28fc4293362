/*
 * Gives static access to a single Database over the bill-to SQLite file in the user's Personal
 * folder. The static constructor builds the one instance, and that instance's constructor computes
 * the path and opens the Database. Every static method then forwards to the instance's db. If
 * opening fails, the type initializer throws, and every later use of the class throws
 * TypeInitializationException.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.IO;
using Environment = System.Environment;
using DataControl.Contracts;

namespace DataControl.Data.CustomerBillTo
{
    /// <summary>
    /// Singleton holding one connection to CustomerBillToDB.db3, opened the first time the class
    /// is used.
    /// </summary>
    public class Repository
    {
        #region Constructors
        static Repository()
        {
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
        private global::DataControl.Data.CustomerBillTo.Database db;
        /// <summary>
        /// Written by the instance constructor, so it holds the path once the type has been
        /// initialized.
        /// </summary>
        protected static string dbLocation;
        protected static Repository me;
        #endregion
        #region Properties

        public static string DatabaseFilePath
        {
            get
            {
                // The file name is joined to the Personal folder with Path.Combine, so the full
                // location depends on the platform and the user running the process.
                var dbName = "CustomerBillToDB.db3";

                string personalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                var path = System.IO.Path.Combine(personalFolder, dbName);

                return path;
            }
        }
        #endregion

        #region GET/SAVE/Delete Methods
        /// <summary>
        /// Forwards the filter and sort arguments unchanged to the shared Database instance.
        /// </summary>
        public static IEnumerable<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return me.db.GetItems<Data>(strField, strValue, strOrderBy);
        }

        public static IEnumerable<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return (me.db.GetItemsChanged<Data>(p_dtStart,p_dtMax));
        }

        /// <summary>
        /// blnSync goes straight to Database.SaveItem, which decides how a sync save differs from a
        /// normal one.
        /// </summary>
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
