/*
 * Reads transaction counter rows into a DataSet and writes them from XML rows. Unlike the data
 * managers it has no sync flag or date-range read: save always overwrites the stored entity
 * matched by GUIDs.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Xml;
using System.Data;


namespace DataControl.Settings.TransactionCounters
{
	public static class Manager
	{
		/* methods */
		public static DataSet GetDS(string strField, string strValue, string strOrderBy)
		{
			IList<Data> datarets = null;
			// An empty field name lists every row; otherwise one field/value filter with ordering
			// is applied.
			if (strField == "") {
				datarets = GetDatas();
			}
			else {
				datarets = GetDatas(strField, strValue, strOrderBy);
			}
			
			DataSet ds = Data.DS;
			
			// Fills only id, GUIDs and the three counter columns; the create, change and Inactive
			// columns of the base layout are not set here.
			for (int i = 0; i < datarets.Count; i++) {
				DataRow dr = ds.Tables[0].NewRow();
				dr["id"] = datarets[i].id;
				dr["GUIDs"] = datarets[i].GUIDs;
				dr["TransactionType"] = datarets[i].TransactionType;
				dr["Description"] = datarets[i].Description;
				dr["NextNumber"] = datarets[i].NextNumber;
				ds.Tables[0].Rows.Add(dr);
			}
			
			return ds;
		}
			

		public static Data save(XmlNode xmlNodeRow)
		{
			// Matches by GUIDs alone, taking the first hit; the GUIDs element is required.
			IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
			Data dataret = null;

			if (datarets == null || datarets.Count == 0)
				dataret = new Data ();
			else
				dataret = datarets[0];
			
			dataret.GUIDs = xmlNodeRow["GUIDs"].InnerText;
			
			// No date comparison happens, so the row's values replace stored ones whenever they
			// parse; a missing or bad field keeps its old value.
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
				dataret.TransactionType = xmlNodeRow["TransactionType"].InnerText;
			}
			catch
			{}
			try
			{
				dataret.Description = xmlNodeRow["Description"].InnerText;
			}
			catch
			{}
			try 
			{
				// NextNumber must be integer text; e.g. "1.5" fails int.Parse and leaves the
				// stored counter unchanged.
				dataret.NextNumber =int.Parse(xmlNodeRow["NextNumber"].InnerText);
			}
			catch 
			{}
			SaveData(dataret);
			return dataret;
		}

		public static DataSet GetDS() 			{ return GetDS("", "", ""); }
		public static Data GetDatas(int id)		{ return Repository.GetDatas(id); }
		public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy) 		{ return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy)); }
		public static IList<Data> GetDatas() 	{ return new List<Data>(Repository.GetDatas()); }
		public static int SaveData(Data item)	{ return Repository.SaveData(item); }
		public static int DeleteData(Data item)	{ return Repository.DeleteData(item); }
	}
}
