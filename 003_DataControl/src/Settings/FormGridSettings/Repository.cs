/*
 * Keeps one Repository instance, created by the static constructor. Its instance constructor
 * points dbLocation at FormGridSettingsDB.db3 and opens a Database there, which creates the table.
 * The first use of any static member, DatabaseFilePath included, runs this. If opening throws, the
 * type initializer fails and every later Repository call throws too. The static methods forward to
 * the shared database.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DataControl.Settings.FormGridSettings
{
    public class Repository
    {
        private Database db;
        protected static string dbLocation;
        protected static Repository me;

        static Repository()
        {
            me = new Repository();
        }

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
                var sqliteFilename = "FormGridSettingsDB.db3";
                // SpecialFolder.Personal is the user's documents or home folder, depending on the
                // platform.
                string libraryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                var path = Path.Combine(libraryPath, sqliteFilename);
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

        public static IEnumerable<Data> GetDatas()
        {
            return me.db.GetItems<Data>();
        }

        public static int SaveData(Data item)
        {
            return me.db.SaveItem<Data>(item);
        }

        public static int DeleteData(Data item)
        {
            return me.db.DeleteItem<Data>(item);
        }
        
    }
}
