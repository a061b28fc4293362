/*
 * Gives message records one shared Database, opened through the static constructor on first use of
 * the type, and forwards each static call to it. The file sits in the Personal folder under its
 * own name, separate from the invoice file. Its table is created when the Database is built.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DataControl.Data.Messages
{
    public class Repository
    {

        private Database db = null;
        protected static string dbLocation;
        protected static Repository me;

        /// <summary>
        /// Runs once, before any static member is used; a failure here makes every later call throw
        /// TypeInitializationException.
        /// </summary>
        static Repository()
        {
            me = new Repository();
        }

        /// <summary>
        /// Stores the path in the static field before opening, so dbLocation names the file the
        /// database was opened on.
        /// </summary>
        protected Repository()
        {
            // set the db location
            dbLocation = DatabaseFilePath;

			// instantiate the database	
			db = new Database(dbLocation);
        }

        /// <summary>
        /// Recomputed from the Personal folder on each get; the constructor opens whatever this
        /// returns at that moment.
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "MessagesDB.db3";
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
            // The sync flag is forwarded as given.
            return me.db.SaveItem<Data>(item, blnSync);
        }

        public static int DeleteData(Data item)
        {
            return me.db.DeleteItem<Data>(item);
        }
    }
}
