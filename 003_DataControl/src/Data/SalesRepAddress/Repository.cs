/*
 * Gives static access to a single instance that owns the sales rep address database file in the
 * Personal folder. The static constructor creates that instance on first use of the class. Every
 * read, save and delete calls GetItem, GetItems, GetItemsChanged, SaveItem or DeleteItem on that
 * one db with SalesRepAddress.Data as the type argument.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DataControl.Contracts;

namespace DataControl.Data.SalesRepAddress
{
	public class Repository
	{
		private Database db;
		
		protected static string dbLocation;
		protected static Repository me;
		
		static Repository ()
		{
			me = new Repository();
		}
		
		/// <summary>
		/// Within this class it is called only from the static constructor, so the Database is
		/// opened once per process.
		/// </summary>
		protected Repository()
		{
			// set the db location
			dbLocation = DatabaseFilePath;
			
			// instantiate the database	
			db = new Database(dbLocation);
		}
		
		public static string DatabaseFilePath {
			get { 
				string filename =  "SalesRepAddressDB.db3";
				string fullpath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
				string path = System.IO.Path.Combine(fullpath, filename);
			return path; 
			}
		}
			
		public static SalesRepAddress.Data GetDatas(int id) {
			return me.db.GetItem<SalesRepAddress.Data>(id);
		}
		
		public static IEnumerable<SalesRepAddress.Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			return me.db.GetItems<SalesRepAddress.Data>(strField, strValue, strOrderBy);
		}
		
		public static IEnumerable<SalesRepAddress.Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
		{
			return me.db.GetItems<SalesRepAddress.Data>(strField, strValue, strOrderBy);
		}
		
		public static IEnumerable<SalesRepAddress.Data> GetDatas()
		{
			return me.db.GetItems<SalesRepAddress.Data>();
		}
		
		public static IEnumerable<SalesRepAddress.Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
			return me.db.GetItemsChanged<SalesRepAddress.Data>(p_dtStart, p_dtMax);
		}
		
		
		public static int SaveData(SalesRepAddress.Data item) {
			return me.db.SaveItem<SalesRepAddress.Data>(item);
		}
		/// <summary>
		/// The two SaveData overloads differ only in passing blnSync on to SaveItem.
		/// </summary>
		public static int SaveData(SalesRepAddress.Data item, bool blnSync) {
			return me.db.SaveItem<SalesRepAddress.Data>(item, blnSync);
		}

		public static int DeleteData(SalesRepAddress.Data item) {
			return me.db.DeleteItem<SalesRepAddress.Data>(item);
		}
	}
}
