/*
 * Gives static access to the LaborWizardRules SQLite file: one shared instance opens the database
 * once, and every public method forwards to it. The static constructor builds that instance before
 * any static member is first used, so the first lookup or save also pays the cost of opening the
 * file. Reads come back as IEnumerable from the database layer, by id, by one or several field and
 * value pairs with an order-by, or between two change times.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.LaborWizardRules
{
    public class Repository
    {
        private Database db;
        protected static string dbLocation;
        protected static Repository me;
        /// <summary>
        /// Runs once per process; if opening the database throws here, the type fails to initialize
        /// and every later call fails as well.
        /// </summary>
        static Repository()
        {
            me = new Repository ();
        }

        protected Repository()
        {
            // set the db location
            dbLocation = DatabaseFilePath;
            // instantiate the database	
            db = new Database(dbLocation);
        }
        // Get the absolute path to the database file
        public static string DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "LaborWizardRules.db3";
                string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // Documents folder
                string path = Path.Combine(documentsPath, sqliteFilename);
                return path;
            }
        }
        // Wrappers
        
        public static Data GetDatas(int id) { return me.db.GetItem<Data> (id); }
        public static IEnumerable<Data> GetDatas(string strField, string strValue, string strOrderBy) { return me.db.GetItems<Data> (strField, strValue, strOrderBy); }
        public static IEnumerable<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy) { return me.db.GetItems<Data> (strField, strValue, strOrderBy); }
        public static IEnumerable<Data> GetDatas() { return me.db.GetItems<Data> (); }
        public static IEnumerable<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax) { return me.db.GetItemsChanged<Data>(p_dtStart, p_dtMax); }
        public static int SaveData(Data item) { return me.db.SaveItem<Data>(item); }
        public static int SaveData(Data item, bool blnSync) { return me.db.SaveItem<Data>(item, blnSync); }
        public static int DeleteData(Data item) { return me.db.DeleteItem<Data> (item); }
        
    }
}
