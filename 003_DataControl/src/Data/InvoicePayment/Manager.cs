using System;
using System.Globalization;
using System.Data;
using System.Collections.Generic;
using DataControl.Contracts;
using System.Xml;
using DataControl.Data.InvoicePayment;

namespace DataControl.Data.InvoicePayment
{
	/// <summary>
	/// Static front for payments that turns repository results into lists, DataSets, and records
	/// imported from XML.
	/// </summary>
	public static class Manager
	{
		static Manager (){
		}

		#region Dataset Methods
		
		
		public static DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			IList<Data> datarets = null; // create instance to build a DataSet based upon search criteria
			
			// An empty field name returns every payment, and the value and order arguments are
			// then ignored.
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
		/// Selects payments by change date for the outgoing sync.
		/// </summary>
		public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			IList<Data> datarets = null; // create instance to build a DataSet based upon search criteria
			
			datarets = GetDatasChanged(p_dtStart, p_dtMax);
			
			// now build dataset based upon items
			return CreateDS(datarets);
		}
		
		/// <summary>
		/// Copies every record into one row under the column names from Data.DS; an empty list
		/// gives a table with no rows.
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
				drNewRow["tblInvoiceGUIDs"] 		= datarets[i].tblInvoiceGUIDs;
				drNewRow["tblPaymentTypeGUIDs"] 		= datarets[i].tblPaymentTypeGUIDs;
				drNewRow["tblCardTypeGUIDs"] 		= datarets[i].tblCardTypeGUIDs;
				drNewRow["Amount"] 		= datarets[i].Amount;
				drNewRow["CardNumber"] 		= datarets[i].CardNumber;
				drNewRow["ExpDate"] 		= datarets[i].ExpDate;
				drNewRow["VerifyID"] 		= datarets[i].VerifyID;
				drNewRow["AuthNumber"] 		= datarets[i].AuthNumber;
				drNewRow["tblCustomerBillToGUIDs"] 		= datarets[i].tblCustomerBillToGUIDs;
				ds.Tables[0].Rows.Add(drNewRow);
            }

            return ds;
	        }
		

		
		#endregion Dataset Methods
		
		
		/// <summary>
		/// Finds the payment by GUIDs so a repeated import updates the existing record rather than
		/// creating a second one.
		/// </summary>
		public static Data save(XmlNode xmlNodeRow, bool blnSync) 
		{
		   
			// Unlike the mileage import, no ordering is given, so which match comes first when
			// GUIDs repeat depends on the database.
			IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
		   
			Data data=null;
			if (datarets == null || datarets.Count==0) { // data doesn't exist
				data = new Data();
			} else {
				data = datarets[0]; // we should only get one	
			}
				
			// During sync nothing changes unless the XML row is newer than the stored one, and the
			// stored record is returned as is.
			if (blnSync) {
				// if sql record change date <=  xml changedate, don't change anything, exit!
				if (!CommonFunctions.CompareSyncDates(data, xmlNodeRow)) {
					return data; // don't go any further as record is up-to-date
				}
			}
	
			data.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			// Each field has its own try, so a missing or malformed element keeps the current
			// value instead of aborting the whole import.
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
				data.tblInvoiceGUIDs 				= xmlNodeRow["tblInvoiceGUIDs"].InnerText;
			} catch {}
			try {
				data.Notes = xmlNodeRow["Notes"].InnerText; 
			} catch {}
			//GUIDs fields
			try {
				data.tblInvoiceGUIDs 				= xmlNodeRow["tblInvoiceGUIDs"].InnerText;
			} catch {}
			try {
				data.tblPaymentTypeGUIDs 				= xmlNodeRow["tblPaymentTypeGUIDs"].InnerText;
			} catch {}
			try {
				data.tblCardTypeGUIDs 				= xmlNodeRow["tblCardTypeGUIDs"].InnerText;
			} catch {}
			//Numerics
			try {
				// The amount is read with a period as the decimal separator; DateTime.Parse uses the
				// device's current culture.
				data.Amount 				= decimal.Parse(xmlNodeRow["Amount"].InnerText, CultureInfo.InvariantCulture);
			} catch {}
			try {
				// Only the last four digits of the card number are stored on the device.
				data.CardNumber 				= xmlNodeRow["CardNumber"].InnerText;
				data.CardNumber 				= data.CardNumber.Substring(Math.Max(0, data.CardNumber.Length - 4));
			} catch {}
			try {
				data.ExpDate 				= DateTime.Parse(xmlNodeRow["ExpDate"].InnerText); 
			} catch {}
			try {
				// The card verification code is not stored.
				data.VerifyID 				= "";
			} catch {}
			try {
				data.AuthNumber 				= xmlNodeRow["AuthNumber"].InnerText;
			} catch {}
			try {
				data.tblCustomerBillToGUIDs 				= xmlNodeRow["tblCustomerBillToGUIDs"].InnerText;
			} catch {}
			
			
			// The row count returned by the save is discarded.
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
