/*
 * Stores customer-status records, each with an indexed Name, in CustomerStatusDB.db3 under the
 * Personal folder, and gives them a DataSet shape. Repository's static constructor builds one
 * shared instance, whose Database creates the Data table, so the first static call opens the file;
 * the query, save and delete methods forward to that Database.
 */
using System;
using DataControl.Contracts;
using System.IO;
using SQLite;
using System.Data;
using System.Collections.Generic;

namespace DataControl.Data.CustomerStatus
{
	//Can be used for data engine repository
	public class Data : BusinessEntityBase
	{
		public Data() { }

		/// <summary>
		/// [Indexed] makes SQLite create an index on this column along with the table, so filters
		/// on Name can use it.
		/// </summary>
		[Indexed]
		public string Name { get; set; }
		
		public static DataSet DS
		{
			get
			{
				// Starts from the base class's DataSet and appends Name to its first table, after
				// the columns the base defines.
				DataSet ds = BusinessEntityBase.basicDS;
				ds.Tables[0].Columns.Add("Name");
				return ds;
			}
		}
	}

	public class Database : DataControl.Contracts.Database
	{
		public Database(string path) : base(path)
		{
			CreateTable<Data>();
		}
	}

	public class Repository
	{
		protected static string dbLocation;
		protected static Repository me;
		Database db;

		/// <summary>
		/// C# runs this before the first use of any static member, so the file and table exist
		/// before the first query or save.
		/// </summary>
		static Repository()
		{
			me = new Repository();
		}

		protected Repository()
		{
			// set the db location
			dbLocation = DatabaseFilePath;

			db = new Database(dbLocation);
		}

		/// <summary>
		/// Recomputed on each read; for example a Personal folder of &lt;home&gt; gives
		/// &lt;home&gt;/CustomerStatusDB.db3.
		/// </summary>
		public static string DatabaseFilePath
		{
			get
			{
				var sqliteFilename = "CustomerStatusDB.db3";
				string libraryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				var path = Path.Combine(libraryPath, sqliteFilename);
				return path;
			}
		}

		public static Data GetDatas(int id) { return me.db.GetItem<Data>(id); }
		public static IEnumerable<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			return me.db.GetItems<Data>(strField, strValue, strOrderBy);
		}
		public static IEnumerable<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
		{
			return me.db.GetItems<Data>(strField, strValue, strOrderBy);
		}
		public static IEnumerable<Data> GetDatas() { return me.db.GetItems<Data>(); }
		public static IEnumerable<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
			return me.db.GetItemsChanged<Data>(p_dtStart, p_dtMax);
		}
		public static int SaveData(Data item) { return me.db.SaveItem<Data>(item); }
		public static int SaveData(Data item, bool blnSync) { return me.db.SaveItem<Data>(item, blnSync); }
		public static int DeleteData(Data item) { return me.db.DeleteItem<Data>(item); }

	}

}
