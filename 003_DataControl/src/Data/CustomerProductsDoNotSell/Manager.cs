/*
 * Moves CustomerProductsDoNotSell rows between the SQLite store and two outside shapes: DataSets
 * for reading and XML rows for writing. Queries go through Repository, are copied into lists, then
 * into a DataSet whose columns come from Data.DS. The save method matches an XML row to a stored
 * entity by GUIDs. In sync mode it skips the row when the stored copy is newer; otherwise it
 * copies the row's fields over and writes the entity back.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Xml;
using System.Data;
using System.Security.Cryptography;
using DataControl.Contracts;


namespace DataControl.Data.CustomerProductsDoNotSell
{
	public static class Manager
	{
		/* methods */
		public static DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			IList<Data> datarets = null;
			// An empty field name means no filter and returns every row; a null one goes to the
			// filtered query.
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
		/// Copies each entity into a new row of the first table; the list must not be null, and
		/// every GetDatas wrapper returns a new List.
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
				dr["tblCustomerGUIDs"] = datarets[i].tblCustomerGUIDs;
				dr["tblProductGUIDs"] = datarets[i].tblProductGUIDs;
				ds.Tables[0].Rows.Add(dr);
			}
			
			return ds;
		}
		
		public static Data save(XmlNode xmlNodeRow, bool blnSync)
		{
			// Looks up by GUIDs only, and if several rows share a GUID the first one is updated;
			// the GUIDs element is required, as this read is not guarded.
			IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
			Data dataret = null;

			if (datarets == null || datarets.Count == 0)
				dataret = new Data ();
			else
				dataret = datarets[0];

			// With sync on, a stored copy newer than the row is returned unchanged and is not
			// saved.
			if (blnSync) 
			{
				if (!CommonFunctions.CompareSyncDates(dataret, xmlNodeRow))
					return dataret;
			} 
			
			dataret.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			
			// Each optional field sits in its own try, so a missing element or unparsable text,
			// e.g. Inactive "abc", leaves that property as it was while the rest still copy.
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
				dataret.tblCustomerGUIDs = xmlNodeRow["tblCustomerGUIDs"].InnerText;
			}
			catch
			{}
			try
			{
				dataret.tblProductGUIDs = xmlNodeRow["tblProductGUIDs"].InnerText;
			}
			catch
			{}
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
