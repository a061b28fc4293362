/*
 * Provides static data access for order headers through one instance created by the static
 * constructor. That instance opens OrderHeaderDB.db3 in the Personal folder and holds the database
 * object in db. Each static method forwards its arguments unchanged, so the first touch of any
 * static member, including DatabaseFilePath, opens the file.
 */
using DataControl.Contracts;
using System.Collections.Generic;
using System;
using System.IO;
namespace DataControl.Data.OrderHeader
{
    public class Repository
    {
        private Database db;
        protected static String dbLocation;
        /// <summary>
        /// The shared instance; all reads, saves and deletes use its db field.
        /// </summary>
        protected static Repository me;
        static Repository() {
            me = new Repository();
        }
        protected Repository()
        {
            // dbLocation is static, so it holds the path used by the most recently constructed
            // instance.
            dbLocation = DatabaseFilePath;
            db = new Database(dbLocation);
        }

        public static String DatabaseFilePath
        {
            get
            {
                var sqliteFilename = "OrderHeaderDB.db3";
                string documentsPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); // Documents folder
                string path = Path.Combine(documentsPath, sqliteFilename);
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
            // The sync flag is handed to the database layer, which decides how a sync save differs
            // from a plain one.
            return me.db.SaveItem<Data>(item, blnSync);
        }

        public static int DeleteData(Data item)
        {
            return me.db.DeleteItem<Data>(item);
        }
    }
}
