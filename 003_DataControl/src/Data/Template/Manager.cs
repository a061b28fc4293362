/*
 * Static facade for Template records over Repository. Reads return DataSets built by CreateDS,
 * which writes each record into a new row of table 0 of Data.DS. That table has the base columns
 * plus Name, Description, PercentDisc and tblProductGroupGUIDs. save merges one XML row: it finds
 * the stored record by GUIDs or starts a new one, optionally checks sync dates, copies each
 * readable child element and saves through the sync-aware SaveData. Every read copies repository
 * output into a List, and the class holds no state of its own.
 */
namespace DataControl.Data.Template
{

	using Contracts;

	using System;
	using System.Globalization;
	using System.Collections.Generic;
	using System.Data;
	using System.Xml;
	
	public static class Manager 
	{
		
		/// <summary>
        /// Get all datas
        /// </summary>
        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;

            // "" is the only value that means no filter. A null field differs from "" and is
            // passed to the filtered query as given.
            if (strField == "")
            {
                datarets= Manager.GetDatas();
            }
            else
            {
                datarets= Manager.GetDatas(strField, strValue, strOrderBy);
            }

            return CreateDS(datarets);
        }

        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;
            datarets = Manager.GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        private static DataSet CreateDS(IList<Data> datarets)
        {
            // Every name written below must be among the columns Data.DS sets up, or the row
            // indexer throws.
            DataSet dataset = Data.DS;
            // An empty list leaves the table with its columns and no rows.
            for (int i = 0; i < datarets.Count; i++)
            {
                System.Data.DataRow dr = dataset.Tables[0].NewRow();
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
                // PercentDisc goes into a string column, so it is kept as text in the DataSet.
                dr["PercentDisc"] = datarets[i].PercentDisc;
                dr["tblProductGroupGUIDs"] = datarets[i].tblProductGroupGUIDs;
                dataset.Tables[0].Rows.Add(dr);
            }
            return dataset;
        }

        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            // A row lacking GUIDs throws here, before any field is applied or saved.
            IList<Data> datarets = Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            Data data = null;
            // Several matches: only the first one returned is changed. No match: a new Data is
            // built.
            if ((datarets == null) || (datarets.Count == 0))
            {
                data = new Data();
            }
            else
            {
                data = datarets[0];
            }
            // In sync mode a false result from CompareSyncDates returns the record as is, without
            // writing it.
            if (blnSync)
            {
                if (!CommonFunctions.CompareSyncDates(data, xmlNodeRow))
                {
                    return data;
                }
            }

            data.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each property below is applied in its own try with an empty catch. A missing element
            // or bad text skips just that property, which keeps its old value, and the next one is
            // still read.
            try
            {
                // DateTime.Parse reads the text with the current culture's date format.
                data.CreateDateTime=DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            }
            catch { };

            try
            {
                data.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            }
            catch { };

            try
            {
                data.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
            }
            catch { };

            try
            {
                data.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            }
            catch { };

            try
            {
                data.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            }
            catch { };

            try
            {
                data.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            }
            catch { };

            try
            {
                // Whole-number text only: "0" sets 0, while "" or "false" throws and the old value
                // stays.
                data.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText);
            }
            catch { };

            try
            {
                data.Name = xmlNodeRow["Name"].InnerText;
            }
            catch { };

            try
            {
                // An empty Description element sets an empty string; only a missing element leaves
                // the old text.
                data.Description = xmlNodeRow["Description"].InnerText;
            }
            catch { };

            try
            {
                // PercentDisc is read with a period as the decimal separator, whatever the device
                // culture.
                data.PercentDisc = decimal.Parse(xmlNodeRow["PercentDisc"].InnerText, CultureInfo.InvariantCulture);
            }
            catch { };

            try
            {
                // The link text is copied as is, without checking it against any product group.
                data.tblProductGroupGUIDs = xmlNodeRow["tblProductGroupGUIDs"].InnerText;
            }
            catch { };
            // SaveData's int result is dropped; the filled object is returned.
            Manager.SaveData(data, blnSync);
            return data;
        }
		
		public static System.Data.DataSet GetDS()
		{
			// Passes an empty field so GetDS returns every record.
			return GetDS("","","");
		}

		public static Data GetDatas(int id)
		{
			// This overload alone returns the repository's object with no List copy.
			return Repository.GetDatas(id);
		}

		public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			// The List copy evaluates the query now and gives callers Count and an indexer.
			return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy)); 
		}
		
		/// <summary>
        /// Get all datas with parameters
        /// </summary>
		public static IList<Data> GetDatas(System.String[] strField, System.String[] strValue, string strOrderBy)
		{
			// The two arrays are handed to the database layer without checks here.
			return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy)); 
		}

		public static IList<Data> GetDatas()
		{
			return new List<Data>(Repository.GetDatas()); 
		}

		public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
		{
			// The repository's database layer decides which rows fall between the two dates.
			return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax)); 
		}

		public static int SaveData(Data item)
		{
			return Repository.SaveData(item);
		}

        public static int SaveData(Data item, bool blnSync)
        {
            return Repository.SaveData(item, blnSync);
        }

		/// <summary>
		/// Deletion is done by the repository; its int result is returned unchanged.
		/// </summary>
		public static int DeleteData(Data item)
		{
			return Repository.DeleteData(item);
		}
	}
}
