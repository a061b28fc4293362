/*
 * Gives static access to one shared InvoiceCabinet store in its own SQLite file. The static
 * constructor builds the single instance on first use of any static member, which fixes the file
 * path and creates the Database once. Every static method then forwards to that instance's
 * Database.
 */
using System;
using System.Collections.Generic;

using SQLite;

using DataControl.Data.InvoiceCabinet;


namespace DataControl.Data.InvoiceCabinet
{
	public class Repository
	{
		private Database db;
		protected  static string dbLocation;
		protected static Repository me;
		/// <summary>
		/// The runtime runs this once; if creating the Database fails, every later call on
		/// Repository fails too.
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
				// The file name differs per entity, so this table lives apart from the other
				// stores.
				var sqliteFilename = "InvoiceCabinetDB.db3";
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
