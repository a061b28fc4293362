/*
 * Converts product location records between XML rows, the SQLite store and DataSet tables. Every
 * data method forwards to the static Repository, whose single instance owns the location database
 * file. Incoming rows are matched to stored records by GUIDs, patched field by field and saved.
 * The read paths load records into a list, and CreateDS then writes them into the schema from
 * Data.DS.
 */
using System;
using System.Globalization;
using System.Data;
using System.Xml;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.ProductLocation
{
	/// <summary>
	/// Manager is the public middleman between the current viewmodel and the entity and database.
	/// </summary>
	public static class Manager
	{
		static Manager () {}

		/// <summary>
		/// Only an empty strField returns all records. Null or any other text is sent to the
		/// single-field query.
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
		/// The choice of rows in the date range is left to GetItemsChanged.
		/// </summary>
		public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			System.Collections.Generic.IList<Data> datarets = null;
			datarets = Manager.GetDatasChanged(p_dtStart, p_dtMax);

			return (CreateDS(datarets));
		}

		/// <summary>
		/// Adds one row per record, in list order, so each column set below must exist in Data.DS.
		/// An empty list gives the schema with no rows.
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
				row["tblProductGUIDs"] = datarets[i].tblProductGUIDs;
				row["tblSynchronizeGUIDs"] = datarets[i].tblSynchronizeGUIDs;
				row["Minimum"] = datarets[i].Minimum;
				row["QtyInTruck"] = datarets[i].QtyInTruck;
				row["tblMeasurementGUIDs"] = datarets[i].tblMeasurementGUIDs;
				row["TaxType"] = datarets[i].TaxType;
				row["MininumQty"] = datarets[i].MininumQty;
				
				ds.Tables[0].Rows.Add(row);
			}

			return(ds);
		}
		
		/// <summary>
		/// Update or insert keyed by GUIDs: the first stored match is edited, or else a fresh Data
		/// is used. Elements missing from the XML leave stored values alone on an update and
		/// defaults on an insert. With blnSync true, if CompareSyncDates returns false, the item
		/// comes back without a write.
		/// </summary>
		public static Data save(XmlNode xmlNodeRow, bool blnSync)
		{
			// A row lacking a GUIDs element throws here, outside any try, so nothing is saved.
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
			// Fields are copied one by one. A missing element or parse failure keeps the previous
			// or default value. Decimals are read with a period as the decimal separator, and dates
			// parse under the current culture.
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
				item.tblProductGUIDs = xmlNodeRow["tblProductGUIDs"].InnerText;
			}
			catch{}
			try
			{
				item.tblSynchronizeGUIDs = xmlNodeRow["tblSynchronizeGUIDs"].InnerText;
			}
			catch{}
			try
			{
				// Under InvariantCulture, "3.5" parses as 3.5, but "3,5" takes the comma as a
				// thousands separator and becomes 35.
				item.Minimum = Decimal.Parse(xmlNodeRow["Minimum"].InnerText, CultureInfo.InvariantCulture);
			}
			catch{}
			try
			{
				item.QtyInTruck = Decimal.Parse(xmlNodeRow["QtyInTruck"].InnerText, CultureInfo.InvariantCulture);
			}
			catch{}
			try
			{
				item.tblMeasurementGUIDs = xmlNodeRow["tblMeasurementGUIDs"].InnerText;
			}
			catch{}
			try
			{
				// TaxType parses under the current culture, so "2" gives 2, and non-numeric text
				// leaves the previous value.
				item.TaxType = Int32.Parse(xmlNodeRow["TaxType"].InnerText);
			}
			catch{}
			try
			{
				item.MininumQty = Decimal.Parse(xmlNodeRow["MinimumQty"].InnerText, CultureInfo.InvariantCulture);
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
		/// Materializing into a new List runs the query once and supplies the Count and indexing
		/// used by save and CreateDS.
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
}
