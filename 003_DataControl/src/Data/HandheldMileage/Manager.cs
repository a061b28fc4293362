using System;
using System.Data;
using System.Collections.Generic;
using DataControl.Contracts;
using System.Xml;

namespace DataControl.Data.HandheldMileage
{
	/// <summary>
	/// Static front for the mileage store that turns repository results into lists, DataSets, and
	/// records imported from XML.
	/// </summary>
	public static class Manager
	{
		static Manager (){
		}

		#region Dataset Methods
		
		
		public static DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			IList<Data> datarets = null; // create instance to build a DataSet based upon search criteria
			
			// An empty field name means no filter, so strValue and strOrderBy are ignored and
			// every row is returned.
			if (strField == "") // if we are looking for all the data...
			{
				datarets = GetDatas(); // get all the data
			}
			else // else if we are looking for a sub-set
			{
				datarets = GetDatas(strField, strValue, strOrderBy); // get sub-set specified by param calling code
			}
			
			// now build dataset based upon items
			return CreateDS(datarets);
		}
		
		
		/// <summary>
		/// Returns the rows whose change date falls between the two bounds, for sending back during
		/// synchronisation.
		/// </summary>
		public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			IList<Data> datarets = null; // create instance to build a DataSet based upon search criteria
			
			datarets = GetDatasChanged(p_dtStart, p_dtMax);
			
			// now build dataset based upon items
			return CreateDS(datarets);
		}
		
		/// <summary>
		/// Builds one table row for each record, with columns matching Data.DS; an empty list gives
		/// a table with columns and no rows.
		/// </summary>
		private static DataSet CreateDS(IList<Data> datarets) {
			DataSet ds = Data.DS; // initialize dataset to all columns in table + basic columns

			// lets put the data in the dataset...
			for (int i = 0; i < datarets.Count; i++)
            {
                DataRow drNewRow = ds.Tables[0].NewRow();
				
			    drNewRow["id"] 				= datarets[i].id;				
				drNewRow["GUIDs"] 			= datarets[i].GUIDs;				
				drNewRow["CreateDateTime"] 	= datarets[i].CreateDateTime;
				drNewRow["CreateUser"] 		= datarets[i].CreateUser;
				drNewRow["CreateMachine"] 	= datarets[i].CreateMachine;		
				drNewRow["ChangeDateTime"] 	= datarets[i].ChangeDateTime;
				drNewRow["ChangeUser"] 		= datarets[i].ChangeUser;
				drNewRow["ChangeMachine"] 	= datarets[i].ChangeMachine;
				drNewRow["Inactive"] 		= datarets[i].Inactive;
				drNewRow["Notes"] 			= datarets[i].Notes;
				drNewRow["Mileage"] 		= datarets[i].Mileage;
				drNewRow["MileDif"] 		= datarets[i].MileDif;
				drNewRow["OilChange"] 		= datarets[i].OilChange;
				drNewRow["tblSynchronizeGUIDs"] 		= datarets[i].tblSynchronizeGUIDs;
				ds.Tables[0].Rows.Add(drNewRow);
            }

            return ds;
	        }
		

		
		#endregion Dataset Methods
		
		
		/// <summary>
		/// Looks up by GUIDs so that importing the same row twice updates the one record rather
		/// than adding a copy.
		/// </summary>
		public static Data save(XmlNode xmlNodeRow, bool blnSync) 
		{
		   
			// A missing GUIDs element throws here, before anything is saved, because this lookup
			// is outside any try block.
			IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "Sequence");
		   
			Data data=null;
			if (datarets == null || datarets.Count==0) { // data doesn't exist
				data = new Data();
			} else {
				// If several records share the GUIDs, only the first by Sequence is updated.
				data = datarets[0]; // we should only get one	
			}
				
			// During sync an existing row that is not older than the XML is returned untouched,
			// with nothing saved.
			if (blnSync) {
				// if sql record change date <=  xml changedate, don't change anything, exit!
				if (!CommonFunctions.CompareSyncDates(data, xmlNodeRow)) {
					return data; // don't go any further as record is up-to-date
				}
			}
	
			data.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			// Each field is read by itself, so an element that is missing or fails to parse leaves
			// that field as it was, which is the default for a new record.
			try {
				data.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText); 
			} catch {}
			try {
				data.CreateUser = xmlNodeRow["CreateUser"].InnerText ;
			} catch {}
			try {
				data.CreateMachine = xmlNodeRow["CreateMachine"].InnerText; 
			} catch {}
			try {
				data.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText); 
			} catch {}
			try {
				data.ChangeUser = xmlNodeRow["ChangeUser"].InnerText; 
			} catch {}
			try {
				data.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText; 
			} catch {}
			try {
				data.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText); 
			} catch {}
			try {
				data.Notes = xmlNodeRow["Notes"].InnerText; 
			} catch {}
			//Numerics
			try {
				data.Mileage 				= int.Parse(xmlNodeRow["Mileage"].InnerText);
			} catch {}
			try {
				data.MileDif 				= int.Parse(xmlNodeRow["MileDif"].InnerText);
			} catch {}
			try {
				data.OilChange 				= int.Parse(xmlNodeRow["OilChange"].InnerText);
			} catch {}
			try {
				data.tblSynchronizeGUIDs = xmlNodeRow["tblSynchronizeGUIDs"].InnerText;
			} catch {}
			
			
			// The return value of SaveData is discarded, so callers get the record object and not
			// the count of affected rows.
			SaveData(data, blnSync);
			return data;
		}
		
		
		#region Repository Methods
		
		// -----Dataset Methods-----
		/* get them all */
		public static DataSet GetDS(){
			return GetDS("", "", "");
		}		
		
		// -----List Methods-----
		public static Data GetDatas(int id) {
			return Repository.GetDatas(id);
		}
		
		public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
		}
		
		public static IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
		{
			return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
		}
		
		public static IList<Data> GetDatas()
		{
			return new List<Data>(Repository.GetDatas());
		}
		
		public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
			return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax));
		}

		public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax, string p_strOrderBy)
		{
			return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax, p_strOrderBy));
		}
		
		
		public static int SaveData(Data item) {
			return Repository.SaveData(item);
		}
		public static int SaveData(Data item, bool blnSync) {
			return Repository.SaveData(item, blnSync);
		}

		public static int DeleteData(Data item)  {
			return Repository.DeleteData(item);
		}
		#endregion Repository Methods
	}
}
