/*
 * Manages service records, each with a name, description, used quantity and a linked
 * time-conversion GUID, stored in ServiceDB.db3 under the Personal folder. Manager's queries go
 * through Repository's single static instance and its Database, and the results are copied into a
 * List and then into a DataSet with one row per record. save imports one XML row matched by GUIDs,
 * optionally stops on a sync-date check, and writes the record back.
 */
using System;
using System.Globalization;
using DataControl.Contracts;
using System.IO;
using SQLite;
using System.Data;
using System.Collections.Generic;
using System.Xml;

namespace DataControl.Data.Service
{
	//Can be used for data engine repository
	public static class Manager
	{
		static Manager()
		{
		}

		static public DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			IList<Data> datarets = null;
			// Only an empty string selects all records and ignores strValue and strOrderBy; any
			// other field name, null included, goes to the filtered query.
			if (strField == "")
			{
				datarets = GetDatas();
			}
			else
			{
				datarets = GetDatas(strField, strValue, strOrderBy);
			}

			return CreateDS(datarets);
		}

		/// <summary>
		/// Builds the DataSet from the records the repository reports as changed between the two
		/// dates.
		/// </summary>
		static public DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			IList<Data> datarets = null;
			datarets = GetDatasChanged(p_dtStart, p_dtMax);
			return CreateDS(datarets);
		}

		/// <summary>
		/// Copies each record into a new row of the first table of Data.DS; the keys used here must
		/// match the column names DS defines, since the DataRow indexer throws on an unknown name.
		/// An empty list gives a table with no rows.
		/// </summary>
		static private DataSet CreateDS(IList<Data> datarets)
		{
			DataSet ds = Data.DS;
			
			for (int i = 0; i < datarets.Count; i++)
			{
				DataRow dr = ds.Tables[0].NewRow();
				dr["id"] = datarets[i].id;
				dr["GUIDs"] = datarets[i].GUIDs;
				dr["CreateDateTime"] = datarets[i].CreateDateTime;
				dr["CreateUser"] = datarets[i].CreateUser;
				dr["CreateMachine"] = datarets[i].CreateMachine;
				dr["ChangeDateTime"] = datarets[i].ChangeDateTime;
				dr["ChangeUser"] = datarets[i].ChangeUser;
				dr["ChangeMachine"] = datarets[i].ChangeMachine;
				dr["Inactive"] = datarets[i].Inactive;
				dr["Name"] = datarets[i].Name;
				dr["Description"] = datarets[i].Description;
				dr["UsedQuantity"] = datarets[i].UsedQuantity;
				dr["tblTimeConversionGUIDs"] = datarets[i].tblTimeConversionGUIDs;

				
				ds.Tables[0].Rows.Add(dr);
			}
			return ds;
		}
		//Se agrega esta sobrecarga para guardar conservando la ultima fecha de sincronizacion
		static public Data save(XmlNode xmlNodeRow, bool blnSync)
		{
			// Looks up a stored record with the same GUIDs, so the import updates it rather than
			// adding another; a row with no GUIDs element throws here and nothing is saved.
			IList<Data> datarecords = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
			Data datarecord = null;
			if (datarecords == null || datarecords.Count == 0)
			{
				datarecord = new Data();
			}
			else
			{
				datarecord = datarecords[0];
			}
			if (blnSync)
			{
				// When the sync check returns false the record is returned unchanged and unsaved,
				// which for a new GUIDs value is an empty Data that was never written.
				if (!CommonFunctions.CompareSyncDates(datarecord, xmlNodeRow)) return datarecord;
			}
			datarecord.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			// Each field has its own try with an empty catch, so a missing element or unparsable
			// text keeps the old value, or the default on a new record, and the other fields still
			// load; dates use the current culture.
			try { datarecord.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText); }
			catch{}
			try { datarecord.CreateUser = xmlNodeRow["CreateUser"].InnerText; }
			catch{}
			try { datarecord.CreateMachine = xmlNodeRow["CreateMachine"].InnerText; }
			catch{}
			try { datarecord.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText); }
			catch{}
			try { datarecord.ChangeUser = xmlNodeRow["ChangeUser"].InnerText; }
			catch{}
			try { datarecord.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText; }
			catch{}
			try { datarecord.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText); }
			catch{}
			try { datarecord.Name = xmlNodeRow["Name"].InnerText; }
			catch{}
			try { datarecord.Description = xmlNodeRow["Description"].InnerText; }
			catch{}
			// The quantity is read with a period as the decimal separator, whatever the device
			// culture; an unreadable quantity leaves the old one.
			try { datarecord.UsedQuantity = decimal.Parse(xmlNodeRow["UsedQuantity"].InnerText, CultureInfo.InvariantCulture); }
			catch{}
			// Copied as plain text, with no check against stored time-conversion records.
			try { datarecord.tblTimeConversionGUIDs = xmlNodeRow["tblTimeConversionGUIDs"].InnerText; }
			catch{}
			// Saves with blnSync passed on, discards the int result and returns the in-memory
			// record.
			SaveData(datarecord, blnSync);
			return datarecord;
		}

		/// <summary>
		/// Returns all records through the empty field name check in GetDS.
		/// </summary>
		static public DataSet GetDS() { return GetDS("", "", ""); }
		static public Data GetDatas(int id) { return Repository.GetDatas(id); }
		static public IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			// Copying into a List gives CreateDS a fixed collection with Count and indexing.
			return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
		}
		static public IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
		{
			return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
		}
		static public IList<Data> GetDatas() { return new List<Data>(Repository.GetDatas()); }
		static public IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
			return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax));
		}
		static public int SaveData(Data item) { return Repository.SaveData(item); }
		//Se agrega esta sobrecarga para guardar conservando la ultima fecha de sincronizacion
		static public int SaveData(Data item, bool blnSync) { return Repository.SaveData(item, blnSync); }
		static public int DeleteData(Data item) { return Repository.DeleteData(item); }
	}

	/// <summary>
	/// The static constructor creates the only instance before any static member is used, so the
	/// Database for ServiceDB.db3 is built on the first call; all data methods go through me.db.
	/// </summary>
	public class Repository
	{
		protected static string dbLocation;
		protected static Repository me;
		Database db;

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

		public static string DatabaseFilePath
		{
			get
			{
				// Recomputed on each read; for example a Personal folder of <home> gives
				// <home>/ServiceDB.db3.
				var sqliteFilename = "ServiceDB.db3";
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
		//Se agrega esta sobrecarga para guardar conservando la ultima fecha de sincronizacion
		public static int SaveData(Data item, bool blnSync) { return me.db.SaveItem<Data>(item, blnSync); }
		public static int DeleteData(Data item) { return me.db.DeleteItem<Data>(item); }

	}
}
