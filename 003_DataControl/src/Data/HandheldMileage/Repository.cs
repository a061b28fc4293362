/*
 * Gives static access to a single instance that owns the mileage database file. The static
 * constructor builds that instance on the first use of any static member. Its constructor works
 * out the path in the user's Personal folder and opens a Database, whose constructor creates the
 * Data table if it is missing. Every static read, save and delete then forwards to that same db
 * with Data as the type argument.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DataControl.Contracts;

namespace DataControl.Data.HandheldMileage
{
	public class Repository
	{
		private Database db;
		
		protected static string dbLocation;
		protected static Repository me;
		
		/// <summary>
		/// If opening the database throws here, the runtime reports TypeInitializationException on
		/// this and every later use of Repository.
		/// </summary>
		static Repository ()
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
		
		/// <summary>
		/// Recomputed on each read: the Personal folder joined with the fixed file name.
		/// </summary>
		public static string DatabaseFilePath {
			get { 
				string filename =  "HandheldMileageDB.db3";
				string fullpath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
				string path = System.IO.Path.Combine(fullpath, filename);
			return path; 
			}
		}
			
		public static HandheldMileage.Data GetDatas(int id) {
			return me.db.GetItem<HandheldMileage.Data>(id);
		}
		
		public static IEnumerable<HandheldMileage.Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			return me.db.GetItems<HandheldMileage.Data>(strField, strValue, strOrderBy);
		}
		
		public static IEnumerable<HandheldMileage.Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
		{
			return me.db.GetItems<HandheldMileage.Data>(strField, strValue, strOrderBy);
		}
		
		public static IEnumerable<HandheldMileage.Data> GetDatas()
		{
			return me.db.GetItems<HandheldMileage.Data>();
		}
		
		public static IEnumerable<HandheldMileage.Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
			return me.db.GetItemsChanged<HandheldMileage.Data>(p_dtStart, p_dtMax);
		}
		
		public static IEnumerable<HandheldMileage.Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax, string p_strOrder)
		{
			return me.db.GetItemsChanged<HandheldMileage.Data>(p_dtStart, p_dtMax, p_strOrder);
		}
		
		
		public static int SaveData(HandheldMileage.Data item) {
			return me.db.SaveItem<HandheldMileage.Data>(item);
		}
		public static int SaveData(HandheldMileage.Data item, bool blnSync) {
			return me.db.SaveItem<HandheldMileage.Data>(item, blnSync);
		}

		public static int DeleteData(HandheldMileage.Data item) {
			return me.db.DeleteItem<HandheldMileage.Data>(item);
		}
	}
}
