/*
 * Moves InvoiceCabinet rows between the SQLite store and DataSets or XML rows, in the same pattern
 * as the other entity managers. Reads go through Repository into lists, then into a DataSet shaped
 * by Data.DS. GetDSBetween passes its start and max dates to the repository's changed-items query.
 * The save method finds the entity by GUIDs or makes a new one, and skips the row during sync when
 * the stored copy is newer. Otherwise it copies the fields and saves with the sync flag.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using SQLite;
using System.Data;
using System.Xml;
using System.Collections;
using System.Security.Cryptography;
using DataControl.Contracts;

namespace DataControl.Data.InvoiceCabinet
{
	public static class Manager
	{
		public static DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			IList<Data> datarets = null;
			// An empty field name means all rows; otherwise one field/value filter with the given
			// ordering.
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
		public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
		{
			IList<Data> datarets = null;
			datarets = GetDatasChanged(p_dtStart, p_dtMax);
			
			return CreateDS(datarets);
		}
		
		/// <summary>
		/// Every column written here must exist in Data.DS, since a DataRow throws on an unknown
		/// column name; PercentDisc goes in as a decimal.
		/// </summary>
		private static DataSet CreateDS(IList<Data> datarets)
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
				dr["tblInvoiceGUIDs"] = datarets[i].tblInvoiceGUIDs;
				dr["tblCustomerShipToCabinetGUIDs"] = datarets[i].tblCustomerShipToCabinetGUIDs;
				dr["PercentDisc"] = datarets[i].PercentDisc;
				ds.Tables[0].Rows.Add(dr);
			}
			
			return ds;
		}

		public static Data save(XmlNode xmlNodeRow, bool blnSync)
		{
			// The match is by GUIDs alone and the first hit is used; a row without a GUIDs element
			// throws here.
			IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
			Data		dataret = null;

			if (datarets == null || datarets.Count == 0)
				dataret = new Data ();
			else
				dataret = datarets[0];
			
			// In sync mode, CompareSyncDates returning false means the stored entity is newer, so
			// it is returned without saving.
			if (blnSync) 
			{
				if (!CommonFunctions.CompareSyncDates(dataret, xmlNodeRow))
					return dataret;
			} 
			
			dataret.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			// Optional fields each have their own try, so a missing element or bad value keeps the
			// prior value; e.g. Inactive "x" leaves Inactive untouched.
			try
			{
				dataret.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
			}
			catch
			{
			}
			try 
			{
				dataret.CreateUser = xmlNodeRow["CreateUser"].InnerText;
			}
			catch 
			{}

			try 
			{
				dataret.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
			}
			catch 
			{}

			try 
			{
				dataret.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
			}
			catch 
			{}

			try 
			{
				dataret.ChangeUser =xmlNodeRow["ChangeUser"].InnerText;
			}
			catch 
			{}

			try 
			{
				dataret.ChangeMachine =xmlNodeRow["ChangeMachine"].InnerText;
			}
			catch 
			{}
			
			try 
			{
				dataret.Inactive =int.Parse(xmlNodeRow["Inactive"].InnerText);
			}
			catch 
			{}
			try
			{
				dataret.tblInvoiceGUIDs = xmlNodeRow["tblInvoiceGUIDs"].InnerText;
			}
			catch
			{}
			try
			{
				dataret.tblCustomerShipToCabinetGUIDs = xmlNodeRow["tblCustomerShipToCabinetGUIDs"].InnerText;
			}
			catch
			{}
			try 
			{
				// The discount is read with a period as the decimal separator, e.g. "12.5", whatever
				// the device culture.
				dataret.PercentDisc = decimal.Parse(xmlNodeRow["PercentDisc"].InnerText, CultureInfo.InvariantCulture);
			}
			catch 
			{}
			// This is reached whenever the sync check passed, even if every optional field failed
			// to copy, so a new entity can be written with only GUIDs set.
			SaveData(dataret, blnSync);
			return dataret;
		}

		public static DataSet GetDS() 			{ return GetDS("", "", ""); }
		public static Data GetDatas(int id)		{ return Repository.GetDatas(id); }
		public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy) 		{ return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy)); }
		public static IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy) 	{ return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy)); }
		public static IList<Data> GetDatas() 	{ return new List<Data>(Repository.GetDatas()); }
		public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax) 	{ return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax)); }
		public static int SaveData(Data item)	{ return Repository.SaveData(item); }
		public static int SaveData(Data item, bool blnSync)	{ return Repository.SaveData(item, blnSync); }
		public static int DeleteData(Data item)	{ return Repository.DeleteData(item); }
	}
}
