/*
 * Static access to the single transaction-counter store in TransactionCountersDB.db3, created by
 * the static constructor on first use. Each method forwards to the shared Database. Its methods
 * cover id, filtered and full reads, plus save and delete.
 */
using System;
using System.Collections.Generic;

using SQLite;

using DataControl.Settings.TransactionCounters;


namespace DataControl.Settings.TransactionCounters
{
	public class Repository
	{
		private Database db;
		protected  static string dbLocation;
		protected static Repository me;
		/// <summary>
		/// Runs once on first use; if the Database cannot be created, later calls on the type fail
		/// too.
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
				var sqliteFilename = "TransactionCountersDB.db3";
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
		public static IEnumerable<Data> GetDatas()
		{
			return me.db.GetItems<Data>();
		}
		public static int SaveData (Data item)
		{
			return me.db.SaveItem<Data>(item);
		}
		public static int DeleteData (Data item)
		{
			return me.db.DeleteItem<Data>(item);
		}
	}
}
