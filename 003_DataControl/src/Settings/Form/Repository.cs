/*
 * Keeps a single Repository built by the static constructor. Its instance constructor sets
 * dbLocation to FormDB.db3 and opens a Database there, which creates the table. Touching any
 * static member, even DatabaseFilePath, runs that setup first. If opening fails, the type
 * initializer fails and every later use of Repository throws. The static methods forward to the
 * shared database.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DataControl.Settings.Form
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
                var sqliteFilename = "FormDB.db3";
                // SpecialFolder.Personal resolves to the user's documents or home folder,
                // depending on the platform.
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
