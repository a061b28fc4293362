namespace DataControl.Data.SalesRep
{
	using Contracts;

	using System;
	using System.IO;
	using SQLite;
	using System.Collections.Generic;
	
    /// <summary>
    /// One shared database connection per type, opened by the static constructor on first use.
    /// </summary>
    public class Repository
    {
        private Database db;
		protected static string dbLocation;
		protected static Repository me;
		
        static Repository()
        {
            // A failure here makes every later use of Repository throw
            // TypeInitializationException.
            me = new Repository();
        }
		
		protected Repository()
		{
			dbLocation = DatabaseFilePath;

            db = new Database(dbLocation);
		}

		/// <summary>
        /// Document
        /// </summary>
        public static string DatabaseFilePath
        {
            get
            {
				// Sales representatives are kept in their own file.
				var sqliteFilename = "SalesRepDB.db3";

				string documentsPath = Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments); // Documents folder

				string path = Path.Combine (documentsPath, sqliteFilename);

                return path;
			}
        }
		
		/// <summary>
        /// Get data by id
        /// </summary>
		public static Data GetDatas(int id)
		{
            return me.db.GetItem<Data>(id);
		}

		/// <summary>
        /// Get all datas with parameters
        /// </summary>
		public static IEnumerable<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
            return me.db.GetItems<Data>(strField, strValue, strOrderBy);
		}

		/// <summary>
        /// Get all datas with parameters
        /// </summary>
		public static IEnumerable<Data> GetDatas(System.String[] strField, System.String[] strValue, string strOrderBy)
		{
            return me.db.GetItems<Data>(strField, strValue, strOrderBy);
		}

		/// <summary>
        /// Get all datas
        /// </summary>
		public static IEnumerable<Data> GetDatas()
		{
            return me.db.GetItems<Data>();
		}

		/// <summary>
        /// Get all datas where Changedatetime is between specified dates
        /// </summary>
		public static IEnumerable<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
            return me.db.GetItemsChanged<Data>(p_dtStart, p_dtMax);
		}

		/// <summary>
        /// Save data
        /// </summary>
		public static int SaveData(Data item)
		{
			return me.db.SaveItem(item);
		}

		/// <summary>
        /// Save data
        /// </summary>
		public static int SaveData(Data item, bool blnSync)
		{
			return me.db.SaveItem(item, blnSync);
		}

		/// <summary>
        /// Delete data
        /// </summary>
		public static int DeleteData(Data item)
		{
			return me.db.DeleteItem(item);
		}

    }
}
