/*
 * Holds the single handle to TempWizardLaborCalc.db3 under the Personal folder, and each public
 * static method forwards to that handle. The static constructor makes the one instance before any
 * static member is first used; its constructor records the path in dbLocation and opens Database,
 * which ensures the Data table exists. If opening fails, the type fails to initialize and every
 * later call fails too.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.TempWizardLaborCalc
{
    public class Repository
    {
        private Database db;
        protected static string dbLocation;
        protected static Repository me;
        static Repository()
        {
            me = new Repository ();
        }

        /// <summary>
        /// Protected, so code outside this type and its subclasses cannot open a second handle; the
        /// instance in me is the one all wrappers use.
        /// </summary>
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
                var sqliteFilename = "TempWizardLaborCalc.db3";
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
