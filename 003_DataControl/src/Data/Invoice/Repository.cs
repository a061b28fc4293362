/*
 * Holds one shared connection to the invoice database file and exposes it through static methods
 * that forward to that Database instance. The static constructor creates the instance the first
 * time any static member is touched. So the file path is resolved and the table created before the
 * first query runs.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DataControl.Data.Invoice
{
    public class Repository
    {

        private Database db = null;
        protected static string dbLocation;
        protected static Repository me;

        /// <summary>
        /// If opening the database throws here, the runtime wraps it in
        /// TypeInitializationException, and the type stays unusable from then on.
        /// </summary>
        static Repository()
        {
            me = new Repository();
        }

        /// <summary>
        /// Protected, so the only instance comes from the static constructor or a subclass.
        /// </summary>
        protected Repository()
        {
            // set the db location
            dbLocation = DatabaseFilePath;

			// instantiate the database	
			db = new Database(dbLocation);
        }

        public static string DatabaseFilePath
        {
            get
            {
                // Invoices get their own file under the Personal folder; the Messages repository
                // uses a different file name.
                var sqliteFilename = "InvoiceDB.db3";
						// Just use whatever directory SpecialFolder.Personal returns
						string libraryPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
						var path = Path.Combine (libraryPath, sqliteFilename);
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
