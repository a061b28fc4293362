/*
 * Static access point to the ProductByCustomerPrice SQLite file. The static constructor creates a
 * single Repository, whose constructor opens a Database at DatabaseFilePath, and every public
 * method forwards to that instance's db. The first use of any static member therefore opens the
 * file and prepares the table. If that throws, the type stays uninitialised and every later call
 * raises TypeInitializationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using DataControl.Data.ProductByCustomerPrice;

namespace DataControl.Data.ProductByCustomerPrice
{
    public class Repository
    {
        protected Repository()
        {
            // set the db location
            dbLocation = DatabaseFilePath;
            // instantiate the database	
            db = new Database(dbLocation);
        }

        /// <summary>
        /// Recomputed on each read by joining this class's fixed file name to the user's personal
        /// folder.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "ProductByCustomerPriceDB.db3";
                // Path.Combine combines strings into a file path
                // Environment.SpecialFolder Enum, http://msdn.microsoft.com/en-us/library/system.environment.specialfolder.aspx	
                string documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); // Documents folder	
                string path = Path.Combine(documentsPath, sqliteFilename);
                return path;
            }
        }

        /// <summary>
        /// Runs once, before the first static member is used, so all calls share one Database.
        /// </summary>
        static Repository()
        {
            me = new Repository();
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

        /// <summary>
        /// Set by the instance constructor to the path that instance opened.
        /// </summary>
        protected static string dbLocation;
        /// <summary>
        /// The single instance the static constructor creates; every static method goes through it.
        /// </summary>
        protected static Repository me;
        /// <summary>
        /// The open database for this instance, reached only through me.
        /// </summary>
        private Database db;
    }
}
