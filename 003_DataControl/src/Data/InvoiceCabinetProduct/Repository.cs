/*
 * Static facade over one shared product-line store in InvoiceCabinetProductDB.db3. A static
 * constructor creates the single instance the first time any static member is touched. That
 * instance records the path in dbLocation and creates the Database. Each public method forwards to
 * it, including the date-range read and the save that carries the sync flag.
 */
using System;
using System.Collections.Generic;

using SQLite;

using DataControl.Data.InvoiceCabinetProduct;


namespace DataControl.Data.InvoiceCabinetProduct
{
	public class Repository
	{
		private Database db;
		protected  static string dbLocation;
		protected static Repository me;
		/// <summary>
		/// Runs once, on first use, under the runtime's type-initializer rules; an exception here
		/// makes every later call on the type fail.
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
			db = new Database (dbLocation);
		}

		/* public methods */
		public static string DatabaseFilePath {
	  		get {
				var sqliteFilename = "InvoiceCabinetProductDB.db3";
				string documentsPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); // Documents folder
				string path = System.IO.Path.Combine (documentsPath, sqliteFilename);
				return path;
			}
		}

		public static Data GetDatas(int id)
		{
			return me.db.GetItem<Data> (id);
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
		public static int SaveData (Data item)
		{
			return me.db.SaveItem<Data>(item);
		}
		public static int SaveData (Data item, bool blnSync)
		{
			return me.db.SaveItem<Data>(item, blnSync);
		}
		public static int DeleteData (Data item)
		{
			return me.db.DeleteItem<Data>(item);
		}
	}
}
