/*
 * Keeps one process-wide instance that opens the OrderDetails SQLite file in the user's Personal
 * folder. Static methods forward each query, save and delete to that instance's database. The
 * static constructor builds the instance the first time the class is touched, so even reading
 * DatabaseFilePath opens the database.
 */
using DataControl.Contracts;
using System.Collections.Generic;
using System;
using System.IO;
namespace DataControl.Data.OrderDetails
{
    public class Repository
    {
        private Database db;
        protected static String dbLocation;
        /// <summary>
        /// The single shared instance built by the static constructor; every static method goes
        /// through its db field.
        /// </summary>
        protected static Repository me;
        static Repository() {
            me = new Repository();
        }
        /// <summary>
        /// Protected, so only this class or a subclass can create an instance. Constructing it
        /// opens the database, whose own constructor creates the table.
        /// </summary>
        protected Repository()
        {
            dbLocation = DatabaseFilePath;
            db = new Database(dbLocation);
        }

        public static String DatabaseFilePath
        {
            get
            {
                // The file name differs for each entity, so each record type is kept in its own
                // database file.
                var sqliteFilename = "OrderDetailsDB.db3";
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
            return me.db.SaveItem<Data>(item, blnSync);
        }

        public static int DeleteData(Data item)
        {
            return me.db.DeleteItem<Data>(item);
        }
    }
}
