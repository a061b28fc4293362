/*
 * Moves labor wizard rule records between SQLite, ADO.NET DataSets and XML rows. Reads go through
 * the static Repository wrappers and are copied into new Lists. GetDS and GetDSBetween then turn
 * those lists into a one-table DataSet whose columns come from Data.DS. save looks a record up by
 * its GUIDs value, may stop early when the sync date check says the stored copy should stay,
 * copies each XML child element it can read onto the record, and writes it back with SaveData.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DataControl.Contracts;
using System.Xml;
using DataControl.Data.LaborWizardRules;

namespace DataControl.Data.LaborWizardRules
{
	public static class Manager
	{
		static Manager (){
		}

		#region Dataset Methods
		
		
		/// <summary>
		/// Only an exact empty strField returns every row. Any other value, null included, goes to
		/// the filtered query together with strValue and strOrderBy.
		/// </summary>
		public static DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			IList<Data> datarets = null; // create instance to build a DataSet based upon search criteria
			
			if (strField == "") // if we are looking for all the data...
			{
				datarets = GetDatas(); // get all the data
			}
			else // else if we are looking for a sub-set
			{
				datarets = GetDatas(strField, strValue, strOrderBy); // get sub-set specified by param calling code
			}
			
			// Fills rows the same way CreateDS does, so a column added to Data must be written in
			// both places.
			DataSet ds = Data.DS; // initialize dataset to all columns in table + basic columns

			// lets put the data in the dataset...
			for (int i = 0; i < datarets.Count; i++)
            {
                DataRow drNewRow = ds.Tables[0].NewRow();
				
			    // Each key must match a column that Data.DS or the base set defines, otherwise the
			    // DataRow indexer throws ArgumentException.
			    drNewRow["id"] 				= datarets[i].id;				
				drNewRow["GUIDs"] 			= datarets[i].GUIDs;				
				drNewRow["CreateDateTime"] 	= datarets[i].CreateDateTime;
				drNewRow["CreateUser"] 		= datarets[i].CreateUser;
				drNewRow["CreateMachine"] 	= datarets[i].CreateMachine;		
				drNewRow["ChangeDateTime"] 	= datarets[i].ChangeDateTime;
				drNewRow["ChangeUser"] 		= datarets[i].ChangeUser;
				drNewRow["ChangeMachine"] 	= datarets[i].ChangeMachine;
				drNewRow["Inactive"] 		= datarets[i].Inactive;
				drNewRow["Name"] 		= datarets[i].Name;
				drNewRow["tblProductGUIDsBaseRate"] 		= datarets[i].tblProductGUIDsBaseRate;
				drNewRow["MinimumTimeInMinutes"] 		= datarets[i].MinimumTimeInMinutes;
				drNewRow["tblProductGUIDsPerMin"] 		= datarets[i].tblProductGUIDsPerMin;
				drNewRow["BillTravelTime"] 		= datarets[i].BillTravelTime;
				drNewRow["Round1015"] 		= datarets[i].Round1015;
				drNewRow["TripCharges"] 		= datarets[i].TripCharges;
				drNewRow["tblProductGUIDsTripCharge"] 		= datarets[i].tblProductGUIDsTripCharge;
				drNewRow["Notes"] 			= datarets[i].Notes;
				ds.Tables[0].Rows.Add(drNewRow);
            }

            return ds;
		}
		
		
		/// <summary>
		/// Builds the DataSet from the rows the database reports as changed between p_dtStart and
		/// p_dtMax.
		/// </summary>
		public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			IList<Data> datarets = null; // create instance to build a DataSet based upon search criteria
			
			datarets = GetDatasChanged(p_dtStart, p_dtMax);
			
			// now build dataset based upon items
			return CreateDS(datarets);
		}
		
		private static DataSet CreateDS(IList<Data> datarets) {
			// An empty list yields a DataSet with the full column layout and no rows.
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
				drNewRow["Name"] 		= datarets[i].Name;
				drNewRow["tblProductGUIDsBaseRate"] 		= datarets[i].tblProductGUIDsBaseRate;
				drNewRow["MinimumTimeInMinutes"] 		= datarets[i].MinimumTimeInMinutes;
				drNewRow["tblProductGUIDsPerMin"] 		= datarets[i].tblProductGUIDsPerMin;
				drNewRow["BillTravelTime"] 		= datarets[i].BillTravelTime;
				drNewRow["Round1015"] 		= datarets[i].Round1015;
				drNewRow["TripCharges"] 		= datarets[i].TripCharges;
				drNewRow["tblProductGUIDsTripCharge"] 		= datarets[i].tblProductGUIDsTripCharge;
				drNewRow["Notes"] 			= datarets[i].Notes;
				ds.Tables[0].Rows.Add(drNewRow);
            }

            return ds;
	        }
		

		
		#endregion Dataset Methods
		
		
		public static Data save(XmlNode xmlNodeRow, bool blnSync) 
		{
		   
			// A missing GUIDs element makes the XmlNode indexer return null, so this line throws
			// before anything is saved.
			IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
		   
			Data data=null;
			if (datarets == null || datarets.Count==0) { // data doesn't exist
				data = new Data();
			} else {
				// When several rows share the GUID, only the first one returned is updated.
				data = datarets[0]; // we should only get one	
			}
				
			// With blnSync false, the incoming values always overwrite. With it true,
			// CompareSyncDates decides: a false result returns the record untouched and unsaved,
			// and for an unknown GUID that is an empty Data that is never written.
			if (blnSync) {
				// if sql record change date <=  xml changedate, don't change anything, exit!
				if (!CommonFunctions.CompareSyncDates(data, xmlNodeRow)) {
					return data; // don't go any further as record is up-to-date
				}
			}
	
			data.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			// Each copy sits in its own try, so an absent element or unparsable text leaves that
			// property at its earlier value. For example, Inactive text "x" makes int.Parse throw
			// and the old value stays.
			try {
				// DateTime.Parse reads the text using the device's current culture.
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
				data.Name 				= xmlNodeRow["Name"].InnerText;
			} catch {}
			try {
				data.tblProductGUIDsBaseRate 				= xmlNodeRow["tblProductGUIDsBaseRate"].InnerText;
			} catch {}
			try {
				data.MinimumTimeInMinutes 				= int.Parse(xmlNodeRow["MinimumTimeInMinutes"].InnerText);
			} catch {}
			try {
				data.tblProductGUIDsPerMin 				= xmlNodeRow["tblProductGUIDsPerMin"].InnerText;
			} catch {}
			try {
				data.tblProductGUIDsTripCharge 				= xmlNodeRow["tblProductGUIDsTripCharge"].InnerText;
			} catch {}
			try {
				data.Notes = xmlNodeRow["Notes"].InnerText; 
			} catch {}
			//Numerics
			try {
				// These int fields follow the same rule: "15" becomes 15, while "15.5" or an empty
				// element throws and is ignored.
				data.BillTravelTime 				= int.Parse(xmlNodeRow["BillTravelTime"].InnerText);
			} catch {}
			try {
				data.Round1015 				= int.Parse(xmlNodeRow["Round1015"].InnerText);
			} catch {}
			try {
				data.TripCharges 				= int.Parse(xmlNodeRow["TripCharges"].InnerText);
			} catch {}
			
			
			// The int returned by SaveData is not passed on; callers receive the updated record
			// object instead.
			SaveData(data, blnSync);
			return data;
		}
		
		
		#region Repository Methods
		
		// -----Dataset Methods-----
		/* get them all */
		public static DataSet GetDS(){
			// Empty strings select the unfiltered branch of GetDS.
			return GetDS("", "", "");
		}		
		
		// -----List Methods-----
		public static Data GetDatas(int id) {
			return Repository.GetDatas(id);
		}
		
		public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			// Copying into a List gives callers indexing and Count, which the DataSet builders
			// rely on.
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
		
		
		public static int SaveData(Data item) {
			return Repository.SaveData(item);
		}
		public static int SaveData(Data item, bool blnSync) {
			// blnSync reaches SaveItem unchanged; save passes its own flag through here.
			return Repository.SaveData(item, blnSync);
		}

		public static int DeleteData(Data item)  {
			return Repository.DeleteData(item);
		}
		#endregion Repository Methods
	}
}
