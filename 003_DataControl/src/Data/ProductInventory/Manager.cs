/*
 * Converts product inventory records between XML rows, the SQLite store and DataSet tables. Every
 * data call is forwarded to the static Repository, whose single instance owns the inventory
 * database file. save finds the stored record by GUIDs, overwrites the fields present in the XML
 * and writes it back. The read paths load records into a list, and CreateDS then copies each
 * record into a row of the schema from Data.DS. Records are not updated in place here; changes
 * reach the store only through SaveData.
 */
using System;
using System.Globalization;
using System.Data;
using System.Xml;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.ProductInventory
{
	/// <summary>
	/// Manager is the public middleman between the current viewmodel and the entity and database.
	/// </summary>
	public static class Manager
	{
		static Manager () {}

		/// <summary>
		/// The empty string in strField returns every record and ignores the other two arguments.
		/// Null or any other text goes to the filtered overload, so GetDS() passes three empty
		/// strings.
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
		/// Returns the records GetItemsChanged selects for the range, shaped into the same schema
		/// as GetDS.
		/// </summary>
		public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			System.Collections.Generic.IList<Data> datarets = null;
			datarets = Manager.GetDatasChanged(p_dtStart, p_dtMax);

			return (CreateDS(datarets));
		}

		/// <summary>
		/// Each column name assigned below must exist in the Data.DS schema, including the base
		/// columns. The list always comes from a new List built by GetDatas, so it is never null
		/// here, and no records yields an empty table.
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
				row["tblSourceGUIDs"] = datarets[i].tblSourceGUIDs;
				row["Quantity"] = datarets[i].Quantity;
				row["DateEntered"] = datarets[i].DateEntered;
				row["tblMeasurementGUIDs"] = datarets[i].tblMeasurementGUIDs;
				row["tblPOProductReceiptGUIDs"] = datarets[i].tblPOProductReceiptGUIDs;
				row["tblProductLocationGUIDs"] = datarets[i].tblProductLocationGUIDs;
				row["Notes"] = datarets[i].Notes;
				row["NotProcessedByHH"] = datarets[i].NotProcessedByHH;
				row["ChangeMin"] = datarets[i].ChangeMin;
				ds.Tables[0].Rows.Add(row);
			}

			return(ds);
		}
		
		/// <summary>
		/// Lookup by GUIDs decides between updating the first stored match and creating a new
		/// record. Fields the XML omits keep their stored values on an update but stay at defaults
		/// on a new record. With blnSync true, a false result from CompareSyncDates returns the
		/// item unsaved.
		/// </summary>
		public static Data save(XmlNode xmlNodeRow, bool blnSync)
		{
			// A row without a GUIDs element throws here, outside every try, before any write.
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
			// Each field is copied in its own try block. Missing or unparsable elements keep the
			// previous or default value. Decimals are read with a period as the decimal separator;
			// DateTime parsing follows the current culture.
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
				item.Notes = xmlNodeRow["Notes"].InnerText;
			}
			catch{}
			try
			{
				item.tblProductGUIDs = xmlNodeRow["tblProductGUIDs"].InnerText;
			}
			catch{}
			try
			{
				item.tblSourceGUIDs = xmlNodeRow["tblSourceGUIDs"].InnerText;
			}
			catch{}
			try
			{
				// With InvariantCulture, "2.5" gives 2.5. "2,5" is read with the comma as a
				// thousands separator and gives 25.
				item.Quantity = Decimal.Parse(xmlNodeRow["Quantity"].InnerText, CultureInfo.InvariantCulture);
			}
			catch{}
			try
			{
				item.DateEntered = DateTime.Parse(xmlNodeRow["DateEntered"].InnerText);
			}
			catch{}
			try
			{
				item.tblMeasurementGUIDs = xmlNodeRow["tblMeasurementGUIDs"].InnerText;
			}
			catch{}
			try
			{
				item.tblPOProductReceiptGUIDs = xmlNodeRow["tblPOProductReceiptGUIDs"].InnerText;
			}
			catch{}
			try
			{
				item.tblProductLocationGUIDs = xmlNodeRow["tblProductLocationGUIDs"].InnerText;
			}
			catch{}
			try
			{
				item.Notes = xmlNodeRow["Notes"].InnerText;
			}
			catch{}
			try
			{
				item.NotProcessedByHH = Int32.Parse(xmlNodeRow["NotProcessedByHH"].InnerText);
			}
			catch{}
			try
			{
				item.ChangeMin = Int32.Parse(xmlNodeRow["ChangeMin"].InnerText);
			}
			catch{}
			
			// blnSync is passed through to SaveItem, and the item is returned to the caller after
			// the save.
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
		/// Wrapping in a new List runs the query once, giving save and CreateDS the Count and
		/// indexing they use.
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
