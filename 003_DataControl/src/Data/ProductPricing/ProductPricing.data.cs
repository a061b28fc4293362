/*
 * Stores product prices, each record linked by tblProductGUIDs and carrying 37 decimal slots
 * Price0 to Price36, in ProductPricingDB.db3 under the Personal folder. Manager is the entry
 * point: its queries go through Repository, whose one static instance owns the Database that
 * creates the table on first use. The results are copied into a List and then into a DataSet whose
 * first table gets one row per record. save takes one XML row, finds the stored record with the
 * same GUIDs or starts a new one, optionally stops on a sync-date check, copies each readable
 * field and writes it back.
 */
using System;
using System.Globalization;
using DataControl.Contracts;
using System.IO;
using SQLite;
using System.Data;
using System.Collections.Generic;
using System.Xml;

namespace DataControl.Data.ProductPricing
{
	//Can be used for data engine repository
	public class Data : BusinessEntityBase
	{
		public Data() { }

		/// <summary>
		/// [Indexed] makes SQLite create an index on this column along with the table, so filters
		/// by product GUID can use it.
		/// </summary>
		[Indexed]
		public string tblProductGUIDs { get; set; }
		/// <summary>
		/// Price0 to Price36 are 37 separate columns, each named again in DS, CreateDS and save; a
		/// new slot must be added to all of them together, because CreateDS writes to DataSet
		/// columns by name.
		/// </summary>
		public decimal Price0 { get; set; }
		public decimal Price1 { get; set; }
		public decimal Price2 { get; set; }
		public decimal Price3 { get; set; }
		public decimal Price4 { get; set; }
		public decimal Price5 { get; set; }
		public decimal Price6 { get; set; }
		public decimal Price7{ get; set; }
		public decimal Price8 { get; set; }
		public decimal Price9 { get; set; }
		public decimal Price10 { get; set; }
		public decimal Price11 { get; set; }
		public decimal Price12 { get; set; }
		public decimal Price13 { get; set; }
		public decimal Price14 { get; set; }
		public decimal Price15 { get; set; }
		public decimal Price16 { get; set; }
		public decimal Price17 { get; set; }
		public decimal Price18 { get; set; }
		public decimal Price19 { get; set; }
		public decimal Price20 { get; set; }
		public decimal Price21 { get; set; }
		public decimal Price22 { get; set; }
		public decimal Price23 { get; set; }
		public decimal Price24 { get; set; }
		public decimal Price25 { get; set; }
		public decimal Price26 { get; set; }
		public decimal Price27 { get; set; }
		public decimal Price28 { get; set; }
		public decimal Price29 { get; set; }
		public decimal Price30 { get; set; }
		public decimal Price31 { get; set; }
		public decimal Price32 { get; set; }
		public decimal Price33 { get; set; }
		public decimal Price34 { get; set; }
		public decimal Price35 { get; set; }
		public decimal Price36 { get; set; }

		/// <summary>
		/// Each read takes the base DataSet and appends this type's columns to its first table,
		/// giving the base columns followed by tblProductGUIDs and Price0 to Price36.
		/// </summary>
		public static DataSet DS
		{
			get
			{
				DataSet ds = BusinessEntityBase.basicDS;
				// Columns are added by name only, so they take the DataColumn default type,
				// string; each name must match a key CreateDS writes, since the DataRow indexer
				// throws on an unknown column name.
				ds.Tables[0].Columns.Add("tblProductGUIDs");
				ds.Tables[0].Columns.Add("Price0");
				ds.Tables[0].Columns.Add("Price1");
				ds.Tables[0].Columns.Add("Price2");
				ds.Tables[0].Columns.Add("Price3");
				ds.Tables[0].Columns.Add("Price4");
				ds.Tables[0].Columns.Add("Price5");
				ds.Tables[0].Columns.Add("Price6");
				ds.Tables[0].Columns.Add("Price7");
				ds.Tables[0].Columns.Add("Price8");
				ds.Tables[0].Columns.Add("Price9");
				ds.Tables[0].Columns.Add("Price10");
				ds.Tables[0].Columns.Add("Price11");
				ds.Tables[0].Columns.Add("Price12");
				ds.Tables[0].Columns.Add("Price13");
				ds.Tables[0].Columns.Add("Price14");
				ds.Tables[0].Columns.Add("Price15");
				ds.Tables[0].Columns.Add("Price16");
				ds.Tables[0].Columns.Add("Price17");
				ds.Tables[0].Columns.Add("Price18");
				ds.Tables[0].Columns.Add("Price19");
				ds.Tables[0].Columns.Add("Price20");
				ds.Tables[0].Columns.Add("Price21");
				ds.Tables[0].Columns.Add("Price22");
				ds.Tables[0].Columns.Add("Price23");
				ds.Tables[0].Columns.Add("Price24");
				ds.Tables[0].Columns.Add("Price25");
				ds.Tables[0].Columns.Add("Price26");
				ds.Tables[0].Columns.Add("Price27");
				ds.Tables[0].Columns.Add("Price28");
				ds.Tables[0].Columns.Add("Price29");
				ds.Tables[0].Columns.Add("Price30");
				ds.Tables[0].Columns.Add("Price31");
				ds.Tables[0].Columns.Add("Price32");
				ds.Tables[0].Columns.Add("Price33");
				ds.Tables[0].Columns.Add("Price34");
				ds.Tables[0].Columns.Add("Price35");
				ds.Tables[0].Columns.Add("Price36");
				return ds;
			}
		}

	}

	/// <summary>
	/// Opening a store at the given path also creates the Data table through the base class, so the
	/// single Repository instance can query it right away.
	/// </summary>
	public class Database : DataControl.Contracts.Database
	{
		public Database(string path) : base(path)
		{
			CreateTable<Data>();
		}
	}

	//Can be used for data engine repository
	public static class Manager
	{
		static Manager()
		{
		}

		/// <summary>
		/// Wraps the field and value in one-element arrays; for example GetDS("", "", "") becomes
		/// {""} and {""}, which the array overload treats as no filter.
		/// </summary>
		static public DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			return GetDS(new string[] { strField }, new string[] { strValue }, strOrderBy);
		}
		static public DataSet GetDS(string[] strField, string[] strValue, string strOrderBy)
		{
			IList<Data> datarets = null;
			// A null or empty field array, or an empty first name, selects every record and
			// ignores strValue and strOrderBy; only the first name is checked.
			if (strField == null || strField.Length < 1 || strField[0] == "")
			{
				datarets = GetDatas();
			}
			else
			{
				datarets = GetDatas( strField, strValue, strOrderBy);
			}

			return CreateDS(datarets);
		}

		/// <summary>
		/// Builds the same DataSet shape from the records the repository reports as changed between
		/// the two dates, passed through as given.
		/// </summary>
		static public DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			IList<Data> datarets = null;
			datarets = GetDatasChanged(p_dtStart, p_dtMax);
			return CreateDS(datarets);
		}
		

		/// <summary>
		/// Copies each record into a new row of the first table, field by field; an empty list
		/// gives a table with columns and no rows. The list is never null here, because Manager's
		/// GetDatas overloads each return a new List.
		/// </summary>
		static private DataSet CreateDS( IList<Data> datarets)
		{
			DataSet ds = Data.DS;
			
			for (int i = 0; i < datarets.Count; i++)
			{
				// NewRow gives a row with the table's columns that is not yet in the table; it
				// only joins it at Rows.Add below.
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

				// This type's own fields follow the base fields, in the same order as the columns
				// added in Data.DS.
				dr["tblProductGUIDs"] = datarets[i].tblProductGUIDs;
				dr["Price0"] = datarets[i].Price0;
				dr["Price1"] = datarets[i].Price1;
				dr["Price2"] = datarets[i].Price2;
				dr["Price3"] = datarets[i].Price3;
				dr["Price4"] = datarets[i].Price4;
				dr["Price5"] = datarets[i].Price5;
				dr["Price6"] = datarets[i].Price6;
				dr["Price7"] = datarets[i].Price7;
				dr["Price8"] = datarets[i].Price8;
				dr["Price9"] = datarets[i].Price9;
				dr["Price10"] = datarets[i].Price10;
				dr["Price11"] = datarets[i].Price11;
				dr["Price12"] = datarets[i].Price12;
				dr["Price13"] = datarets[i].Price13;
				dr["Price14"] = datarets[i].Price14;
				dr["Price15"] = datarets[i].Price15;
				dr["Price16"] = datarets[i].Price16;
				dr["Price17"] = datarets[i].Price17;
				dr["Price18"] = datarets[i].Price18;
				dr["Price19"] = datarets[i].Price19;
				dr["Price20"] = datarets[i].Price20;
				dr["Price21"] = datarets[i].Price21;
				dr["Price22"] = datarets[i].Price22;
				dr["Price23"] = datarets[i].Price23;
				dr["Price24"] = datarets[i].Price24;
				dr["Price25"] = datarets[i].Price25;
				dr["Price26"] = datarets[i].Price26;
				dr["Price27"] = datarets[i].Price27;
				dr["Price28"] = datarets[i].Price28;
				dr["Price29"] = datarets[i].Price29;
				dr["Price30"] = datarets[i].Price30;
				dr["Price31"] = datarets[i].Price31;
				dr["Price32"] = datarets[i].Price32;
				dr["Price33"] = datarets[i].Price33;
				dr["Price34"] = datarets[i].Price34;
				dr["Price35"] = datarets[i].Price35;
				dr["Price36"] = datarets[i].Price36;
				ds.Tables[0].Rows.Add(dr);
			}
			return ds;
		}
		//Se agrega esta sobrecarga para guardar conservando la ultima fecha de sincronizacion
		static public Data save(XmlNode xmlNodeRow, bool blnSync)
		{
			// Finds a stored record with the same GUIDs, so an import updates it instead of adding
			// a second one; a row with no GUIDs element throws here, outside any try, and nothing
			// is saved.
			IList<Data> datarecords = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
			Data datarecord = null;
			// With no match a fresh Data is filled; with several matches only the first is
			// updated.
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
				// In sync mode, when CompareSyncDates returns false, the record is returned
				// unchanged and unsaved; for a GUIDs value not yet stored, that is an empty Data
				// that was never written.
				if (!CommonFunctions.CompareSyncDates(datarecord, xmlNodeRow)) return datarecord;
			}
			// GUIDs needs no try, since the lookup above has already read this element.
			datarecord.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			// Each optional field has its own try with an empty catch: a missing element makes the
			// indexer return null and InnerText throw, and bad text makes Parse throw, so the
			// field keeps its stored value, or its default on a new record, and the other fields
			// still load.
			try { datarecord.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText); }
			catch{}
			try { datarecord.CreateUser = xmlNodeRow["CreateUser"].InnerText; }
			catch{}
			try { datarecord.CreateMachine = xmlNodeRow["CreateMachine"].InnerText; }
			catch{}
			// Dates go through DateTime.Parse with the current culture, unlike the prices, which
			// use the invariant culture.
			try { datarecord.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText); }
			catch{}
			try { datarecord.ChangeUser = xmlNodeRow["ChangeUser"].InnerText; }
			catch{}
			try { datarecord.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText; }
			catch{}
			// Inactive must be integer text such as "0" or "1"; "true" fails int.Parse and leaves
			// the old value.
			try { datarecord.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText); }
			catch{}
			// Copied as plain text, with no check that it names a stored product.
			try { datarecord.tblProductGUIDs = xmlNodeRow["tblProductGUIDs"].InnerText; }
			catch { }
			// Prices are read with a period as the decimal separator, whatever the device
			// culture; an unreadable price leaves the old one.
			try { datarecord.Price0 = decimal.Parse(xmlNodeRow["Price0"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			// The invariant culture reads a comma as a thousands separator instead of rejecting
			// it, so "12,50" here would be stored as 1250.
			try { datarecord.Price1 = decimal.Parse(xmlNodeRow["Price1"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price2 = decimal.Parse(xmlNodeRow["Price2"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price3 = decimal.Parse(xmlNodeRow["Price3"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price4 = decimal.Parse(xmlNodeRow["Price4"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price5 = decimal.Parse(xmlNodeRow["Price5"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price6 = decimal.Parse(xmlNodeRow["Price6"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price7 = decimal.Parse(xmlNodeRow["Price7"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price8 = decimal.Parse(xmlNodeRow["Price8"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price9 = decimal.Parse(xmlNodeRow["Price9"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price10 = decimal.Parse(xmlNodeRow["Price10"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price11 = decimal.Parse(xmlNodeRow["Price11"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price12 = decimal.Parse(xmlNodeRow["Price12"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price13 = decimal.Parse(xmlNodeRow["Price13"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price14 = decimal.Parse(xmlNodeRow["Price14"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price15 = decimal.Parse(xmlNodeRow["Price15"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price16 = decimal.Parse(xmlNodeRow["Price16"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price17 = decimal.Parse(xmlNodeRow["Price17"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price18 = decimal.Parse(xmlNodeRow["Price18"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price19 = decimal.Parse(xmlNodeRow["Price19"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price20 = decimal.Parse(xmlNodeRow["Price20"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price21 = decimal.Parse(xmlNodeRow["Price21"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price22 = decimal.Parse(xmlNodeRow["Price22"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price23 = decimal.Parse(xmlNodeRow["Price23"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price24 = decimal.Parse(xmlNodeRow["Price24"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price25 = decimal.Parse(xmlNodeRow["Price25"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price26 = decimal.Parse(xmlNodeRow["Price26"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price27 = decimal.Parse(xmlNodeRow["Price27"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price28 = decimal.Parse(xmlNodeRow["Price28"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price29 = decimal.Parse(xmlNodeRow["Price29"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price30 = decimal.Parse(xmlNodeRow["Price30"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price31 = decimal.Parse(xmlNodeRow["Price31"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price32 = decimal.Parse(xmlNodeRow["Price32"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price33 = decimal.Parse(xmlNodeRow["Price33"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price34 = decimal.Parse(xmlNodeRow["Price34"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price35 = decimal.Parse(xmlNodeRow["Price35"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			try { datarecord.Price36 = decimal.Parse(xmlNodeRow["Price36"].InnerText, CultureInfo.InvariantCulture); }
			catch { }
			// Passes blnSync on to the repository save; the int it returns is discarded, and the
			// in-memory record is returned either way.
			SaveData(datarecord, blnSync);
			return datarecord;
		}

		/// <summary>
		/// Returns every record, because the empty field name selects the unfiltered query.
		/// </summary>
		static public DataSet GetDS() { return GetDS("", "", ""); }
		static public Data GetDatas(int id) { return Repository.GetDatas(id); }
		static public IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			// Copying the query result into a new List gives callers such as CreateDS a fixed
			// collection with Count and indexing.
			return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
		}
		static public IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
		{
			return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
		}
		static public IList<Data> GetDatas() { return new List<Data>(Repository.GetDatas()); }
		/// <summary>
		/// The changed-between-dates query used by GetDSBetween, copied into a List the same way.
		/// </summary>
		static public IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
			return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax));
		}
		/// <summary>
		/// The save and delete wrappers forward to Repository unchanged and return its int result.
		/// </summary>
		static public int SaveData(Data item) { return Repository.SaveData(item); }
		//Se agrega esta sobrecarga para guardar conservando la ultima fecha de sincronizacion
		static public int SaveData(Data item, bool blnSync) { return Repository.SaveData(item, blnSync); }
		static public int DeleteData(Data item) { return Repository.DeleteData(item); }

	}

	/// <summary>
	/// Owns the one Database for ProductPricingDB.db3: the static constructor creates the only
	/// instance, kept in me, and every static data method goes through me.db.
	/// </summary>
	public class Repository
	{
		/// <summary>
		/// Set in the constructor from DatabaseFilePath and holds the path the instance was opened
		/// with.
		/// </summary>
		protected static string dbLocation;
		protected static Repository me;
		/// <summary>
		/// Belongs to the instance; the static members reach it only through me.
		/// </summary>
		Database db;

		/// <summary>
		/// C# runs this before the first access to any static member, so the file is opened and the
		/// table created before the first query, save or delete.
		/// </summary>
		static Repository()
		{
			me = new Repository();
		}

		/// <summary>
		/// Protected, so only the static constructor or a subclass creates an instance.
		/// </summary>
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
				// <home>/ProductPricingDB.db3.
				var sqliteFilename = "ProductPricingDB.db3";
				string libraryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				var path = Path.Combine(libraryPath, sqliteFilename);
				return path;
			}
		}
	

		public static Data GetDatas(int id) { return me.db.GetItem<Data>(id); }
		/// <summary>
		/// The field, value and order strings reach the Database GetItems method unchanged.
		/// </summary>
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
