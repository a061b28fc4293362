/*
 * Holds the single handle to Licensing.db3 under the Personal folder and forwards each public
 * static call to it. The static constructor builds that instance before any static member is first
 * used; its constructor stores the path in dbLocation and opens Database, which ensures the Data
 * table exists. If that throws, the type fails to initialize and every later call fails too.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Settings.Licensing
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
                var sqliteFilename = "Licensing.db3";
                string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // Documents folder
                string path = Path.Combine(documentsPath, sqliteFilename);
                return path;
            }
        }
        // Wrappers
        
        public static Data GetDatas(int id) { return me.db.GetItem<Data> (id); }
        public static IEnumerable<Data> GetDatas(string strField, string strValue, string strOrderBy) { return me.db.GetItems<Data> (strField, strValue, strOrderBy); }
        public static IEnumerable<Data> GetDatas() { return me.db.GetItems<Data> (); }
        public static int SaveData(Data item) { return me.db.SaveItem<Data>(item); }
        public static int DeleteData(Data item) { return me.db.DeleteItem<Data> (item); }
        
    }
}
