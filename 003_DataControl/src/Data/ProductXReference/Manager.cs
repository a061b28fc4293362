/*
 * Static facade over the ProductXReference Repository that turns stored records into DataSets and
 * merges XML rows into storage. Reads go through the GetDatas overloads, which copy the
 * repository's results into a List. CreateDS then copies each record field by field into a new row
 * of table 0 of Data.DS. save looks a record up by its GUIDs text, fills either the match or a new
 * object from the row's child elements, and writes it through SaveData with the caller's sync
 * flag. The class holds no state of its own; storage lives in Repository.
 */
namespace DataControl.Data.ProductXReference
{

	using Contracts;

	using System;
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

            // Only the exact empty string selects the unfiltered read. A null strField is not
            // equal to "", so it goes to the filtered overload. For example, GetDS() passes "" and
            // gets every record, while GetDS("GUIDs", g, "") gets only records matching g.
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
            // The date range test is done by the repository's database layer; this method only
            // shapes the result into a DataSet.
            datarets = Manager.GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        private static DataSet CreateDS(IList<Data> datarets)
        {
            // Data.DS appends tblProductGUIDs, ReferenceCodeType and ReferenceCode to the base
            // columns. Every name set below must exist in that table, or the row indexer throws.
            DataSet dataset = Data.DS;
            // One row per record, in list order. An empty list yields the table with its columns
            // and no rows.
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
                dr["tblProductGUIDs"] = datarets[i].tblProductGUIDs;
                dr["ReferenceCodeType"] = datarets[i].ReferenceCodeType;
                dr["ReferenceCode"] = datarets[i].ReferenceCode;
                // NewRow only builds a detached row with the table's schema; the row is not part
                // of the result until Rows.Add.
                dataset.Tables[0].Rows.Add(dr);
            }
            return dataset;
        }

        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            // The GUIDs element is read outside any try block, so a row without it throws
            // NullReferenceException here and nothing is saved.
            IList<Data> datarets = Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            Data data = null;
            // When several stored records share the GUIDs value, only the first one returned is
            // updated.
            if ((datarets == null) || (datarets.Count == 0))
            {
                data = new Data();
            }
            else
            {
                data = datarets[0];
            }
            // In sync mode CompareSyncDates decides whether the incoming row is applied. When it
            // returns false, the record goes back as loaded (or new and empty) and SaveData is not
            // called.
            if (blnSync)
            {
                if (!CommonFunctions.CompareSyncDates(data, xmlNodeRow))
                {
                    return data;
                }
            }

            data.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each field below has its own try with an empty catch. A missing element (the indexer
            // returns null) or text that fails to parse leaves that property as it was, and the
            // remaining fields are still applied. For example, an Inactive of "yes" makes
            // int.Parse throw, so the earlier Inactive value is kept.
            try
            {
                // DateTime.Parse uses the current culture, so the same date text can read
                // differently on devices with different date formats.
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
                data.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText);
            }
            catch { };

            try
            {
                data.tblProductGUIDs = xmlNodeRow["tblProductGUIDs"].InnerText;
            }
            catch { };

            try
            {
                data.ReferenceCodeType = xmlNodeRow["ReferenceCodeType"].InnerText;
            }
            catch { };

            try
            {
                data.ReferenceCode = xmlNodeRow["ReferenceCode"].InnerText;
            }
            catch { };
            // The int returned by SaveData is dropped; the caller receives the updated object
            // instead.
            Manager.SaveData(data, blnSync);
            return data;
        }
		
		/// <summary>
		/// Passes an empty field name, which GetDS treats as a request for all records.
		/// </summary>
		public static System.Data.DataSet GetDS()
		{
			return GetDS("","","");
		}

		/// <summary>
		/// Unlike the list overloads, this hands back the repository's object directly, with no
		/// copy into a List.
		/// </summary>
		public static Data GetDatas(int id)
		{
			return Repository.GetDatas(id);
		}

		public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
		{
			// Building a List enumerates the repository result at once and gives callers Count and
			// indexing, which CreateDS and save rely on.
			return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy)); 
		}
		
		/// <summary>
        /// Get all datas with parameters
        /// </summary>
		public static IList<Data> GetDatas(System.String[] strField, System.String[] strValue, string strOrderBy)
		{
			// The field and value arrays are passed on unchanged; how they are paired is left to
			// the database layer.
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

		public static int SaveData(Data item)
		{
			return Repository.SaveData(item);
		}

        /// <summary>
        /// save always calls this overload and forwards its own blnSync.
        /// </summary>
        public static int SaveData(Data item, bool blnSync)
        {
            return Repository.SaveData(item, blnSync);
        }

		public static int DeleteData(Data item)
		{
			return Repository.DeleteData(item);
		}
	}
}
