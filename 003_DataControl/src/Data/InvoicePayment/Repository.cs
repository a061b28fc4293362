/*
 * Gives static access to a single instance that owns the invoice payment database file. The static
 * constructor creates it on first use of the class. Opening the Database at that path creates the
 * Data table if it does not exist. Each static method forwards to the shared db with Data as the
 * type argument.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DataControl.Contracts;
using DataControl.Data.InvoicePayment;

namespace DataControl.Data.InvoicePayment
{
	public class Repository
	{
		private Database db;
		
		/// <summary>
		/// This field is static yet set by the instance constructor, so it holds the path only
		/// after the first access to the class.
		/// </summary>
		protected static string dbLocation;
		protected static Repository me;
		
		/// <summary>
		/// An exception thrown while opening the file here surfaces as TypeInitializationException
		/// on every use of Repository.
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
		
		public static string DatabaseFilePath {
			get { 
				string filename =  "InvoicePaymentDB.db3";
				string fullpath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
				string path = System.IO.Path.Combine(fullpath, filename);
			return path; 
			}
		}
			
		public static InvoicePayment.Data GetDatas(int id) {
			return me.db.GetItem<InvoicePayment.Data>(id);
		}
		
		public static IEnumerable<InvoicePayment.Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			return me.db.GetItems<InvoicePayment.Data>(strField, strValue, strOrderBy);
		}
		
		public static IEnumerable<InvoicePayment.Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
		{
			return me.db.GetItems<InvoicePayment.Data>(strField, strValue, strOrderBy);
		}
		
		public static IEnumerable<InvoicePayment.Data> GetDatas()
		{
			return me.db.GetItems<InvoicePayment.Data>();
		}
		
		public static IEnumerable<InvoicePayment.Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
			return me.db.GetItemsChanged<InvoicePayment.Data>(p_dtStart, p_dtMax);
		}
		
		
		public static int SaveData(InvoicePayment.Data item) {
			return me.db.SaveItem<InvoicePayment.Data>(item);
		}
		public static int SaveData(InvoicePayment.Data item, bool blnSync) {
			return me.db.SaveItem<InvoicePayment.Data>(item, blnSync);
		}

		public static int DeleteData(InvoicePayment.Data item) {
			return me.db.DeleteItem<InvoicePayment.Data>(item);
		}
	}
}
