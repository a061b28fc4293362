/*
 * Holds the only ProductInventory database connection and exposes it through static methods that
 * Manager calls. A static constructor builds the single instance, named me, before any member is
 * first used. That instance opens a Database at a path in the Personal folder. Each query or write
 * forwards to me.db with the Data entity type.
 */
using System;
using System.IO;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.ProductInventory
{
	/// <summary>
	/// All the code that interacts with the database should be here.
	/// </summary>
	public class Repository {
		
		private Database db;
		protected static string dbLocation;
		protected static Repository me;

		/// <summary>
		/// Runs once, on first access to any Repository member, so the database opens lazily and
		/// only once.
		/// </summary>
		static Repository ()
		{
			me = new Repository ();
		}

		protected Repository ()
		{
			dbLocation = DatabaseFilePath;

			db = new Database(dbLocation);
		}

		/// <summary>
		/// The Personal folder combined with ProductInventoryDB.db3, a file separate from the other
		/// entities.
		/// </summary>
		public static string DatabaseFilePath {
			get { 
				var sqliteFilename = "ProductInventoryDB.db3";
				// Just use whatever directory SpecialFolder.Personal returns
				string libraryPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal); 
				var path = Path.Combine (libraryPath, sqliteFilename);
				return path;	
			}
		}

		/// <summary>
		/// Looks up by the integer id, not by GUIDs, which is what save matches on.
		/// </summary>
		public static Data GetDatas (int id) {
            return me.db.GetItem<Data> (id);
		}
		
		public static System.Collections.Generic.IEnumerable<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			return me.db.GetItems<Data> (strField, strValue, strOrderBy);
		}

		public static System.Collections.Generic.IEnumerable<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
		{
			return me.db.GetItems<Data> (strField, strValue, strOrderBy);
		}
		
		public static System.Collections.Generic.IEnumerable<Data> GetDatas() {
			return me.db.GetItems<Data>();
		}

		public static System.Collections.Generic.IEnumerable<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax) 
		{
			return me.db.GetItemsChanged<Data>(p_dtStart, p_dtMax);
		}

		public static int SaveData (Data item) {
			return me.db.SaveItem (item);
		}

		public static int SaveData (Data item, bool blnSync) {
			return me.db.SaveItem (item, blnSync);
		}

		public static int DeleteData (Data item) {
			
			return me.db.DeleteItem (item);
		}
	}
}
