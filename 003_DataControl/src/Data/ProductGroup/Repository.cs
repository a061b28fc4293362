/*
 * Moves product group records between the SQLite store and two outside forms: XML rows coming in
 * and DataSet tables going out. Manager is a static facade, and each of its reads and writes
 * forwards to a static Repository method. Those methods all use one Repository instance that holds
 * the Database for this entity. Incoming XML is matched to a stored record by its GUIDs text,
 * copied field by field and saved. Outgoing reads are turned into lists, then copied column by
 * column into the schema from Data.DS.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.ProductGroup
{
	/// <summary>
	/// Manager is the public middleman between the current viewmodel and the entity and database.
	/// </summary>
	public static class Manager
	{
		static Manager () {}

		/// <summary>
		/// Only the exact empty string in strField takes the unfiltered path, and then strValue and
		/// strOrderBy are ignored. Any other value, null included, goes to the single-field query.
		/// </summary>
		public static DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			System.Collections.Generic.IList<Data> datarets = null;
			if (strField == "")
			{
				datarets = Manager.GetDatas();
			}
			else
			{
				datarets = Manager.GetDatas(strField, strValue, strOrderBy);
			}

			return (CreateDS(datarets));
		}


		/// <summary>
		/// Which timestamp is tested against p_dtStart and p_dtMax is decided by GetItemsChanged,
		/// not here.
		/// </summary>
		public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			System.Collections.Generic.IList<Data> datarets = null;
			datarets = Manager.GetDatasChanged(p_dtStart, p_dtMax);

			return (CreateDS(datarets));
		}

		/// <summary>
		/// Appends one row to the first table for each record, in list order, so each column name
		/// written here must exist in the Data.DS schema. An empty list yields the schema with zero
		/// rows.
		/// </summary>
		private static DataSet CreateDS(System.Collections.Generic.IList<Data> datarets)
		{
			DataSet ds = Data.DS;
			for (int i = 0; i < datarets.Count; i++)
			{
				System.Data.DataRow row = ds.Tables[0].NewRow();
				row["id"] = datarets[i].id;
				row["GUIDs"] = datarets[i].GUIDs;
				row["CreateDateTime"] = datarets[i].CreateDateTime;
				row["CreateUser"] = datarets[i].CreateUser;
				row["CreateMachine"] = datarets[i].CreateMachine;
				row["ChangeDateTime"] = datarets[i].ChangeDateTime;
				row["ChangeUser"] = datarets[i].ChangeUser;
				row["ChangeMachine"] = datarets[i].ChangeMachine;
				row["Inactive"] = datarets[i].Inactive;
				row["Name"] = datarets[i].Name;
				row["Description"] = datarets[i].Description;
				row["tblProductGroupParentGUIDs"] = datarets[i].tblProductGroupParentGUIDs;
				
				ds.Tables[0].Rows.Add(row);
			}

			return(ds);
		}
		
		/// <summary>
		/// Upserts one record from an XML row. GUIDs is read outside any try, so a row without it
		/// throws before anything is saved. When records match, the first one returned is updated,
		/// and elements missing from the XML keep their stored values. With no match, a new Data
		/// starts from defaults. If blnSync is true and CompareSyncDates returns false, the item is
		/// returned without being written.
		/// </summary>
		public static Data save(XmlNode xmlNodeRow, bool blnSync)
		{
			var collection = Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
			Data item = null;
			if ((collection == null) || (collection.Count == 0))
			{
				item = new Data();
			}
			else
			{
				item = collection[0];
			}

			if (blnSync)
			{
				if (!CommonFunctions.CompareSyncDates(item, xmlNodeRow))
				{
					return item;
				}
			}

			item.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			// Each field has its own try, so a missing element or a failed parse skips only that
			// field. Dates and Inactive parse under the current culture, so "1" sets Inactive to
			// 1, while "yes" leaves it unchanged.
			try
			{
				item.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
			}
			catch{}
			try
			{
				item.CreateUser = xmlNodeRow["CreateUser"].InnerText;
			}
			catch{}
			try
			{
				item.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
			}
			catch{}
			try
			{
				item.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
			}
			catch{}
			try
			{
				item.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
			}
			catch{}
			try
			{
				item.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
			}
			catch{}
			try
			{
				item.Inactive = Int32.Parse(xmlNodeRow["Inactive"].InnerText);
			}
			catch{}
			try
			{
				item.Name = xmlNodeRow["Name"].InnerText;
			}
			catch{}
			try
			{
				item.Description = xmlNodeRow["Description"].InnerText;
			}
			catch{}
			try
			{
				item.tblProductGroupParentGUIDs = xmlNodeRow["tblProductGroupParentGUIDs"].InnerText;
			}
			catch{}
			
			
			Manager.SaveData(item, blnSync);
						
			return(item);
		}
		
		public static DataSet GetDS()
		{
			return(GetDS("","", ""));
		}
		
		public static Data GetDatas (int id)
		{
			return Repository.GetDatas (id);
		}
		
		/// <summary>
		/// Copying into a new List runs the query once and gives Count and indexing, which CreateDS
		/// and save rely on.
		/// </summary>
		public static System.Collections.Generic.IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			return new System.Collections.Generic.List<Data> (Repository.GetDatas (strField, strValue, strOrderBy));
		}

		public static System.Collections.Generic.IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
		{
			return new System.Collections.Generic.List<Data> (Repository.GetDatas (strField, strValue, strOrderBy));
		}

		public static System.Collections.Generic.IList<Data> GetDatas()
		{
			return new System.Collections.Generic.List<Data>(Repository.GetDatas ());
		}

		public static System.Collections.Generic.IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
			return new System.Collections.Generic.List<Data>(Repository.GetDatasChanged (p_dtStart, p_dtMax));
		}

		
		public static int SaveData (Data item)
		{
			return Repository.SaveData (item);
		}
		public static int SaveData (Data item, bool blnSync)
		{
			return Repository.SaveData (item, blnSync);
		}
		public static int DeleteData (Data item)
		{
			return Repository.DeleteData (item);
		}
	}

	/// <summary>
	/// All the code that interacts with the database should be here.
	/// </summary>
	public class Repository {
		
		private Database db;
		protected static string dbLocation;
		protected static Repository me;

		/// <summary>
		/// Runs once, before the first use of any Repository member, so the Database is built on
		/// first access.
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
		/// Joins the Personal folder with a file name fixed per entity, so each entity type keeps
		/// its own file, for example /home/user/ProductGroupDB.db3.
		/// </summary>
		public static string DatabaseFilePath {
			get { 
				var sqliteFilename = "ProductGroupDB.db3";
				// Just use whatever directory SpecialFolder.Personal returns
				string libraryPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal); 
				var path = Path.Combine (libraryPath, sqliteFilename);
				return path;	
			}
		}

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
