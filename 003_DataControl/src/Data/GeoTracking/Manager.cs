/*
 * Static facade over the GeoTracking Repository. Reads are returned as lists of Data or, through
 * CreateDS, as a DataSet holding one row per point. save turns an XML row into a stored record,
 * reusing the existing record with the same GUIDs. GetDS, GetDSBetween and save all read through
 * the GetDatas overloads, which copy repository results into new lists. Coordinates are parsed
 * independently of culture; dates and integers use the current culture.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using DataControl.Data.GeoTracking;

namespace DataControl.Data.GeoTracking
{
    public static class Manager
    {
        static Manager()
        {
        }
        /// <summary>
        /// Only an exactly empty strField returns every record, ignoring strValue and strOrderBy;
        /// null is not "" and goes to the filtered overload.
        /// </summary>
        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            System.Collections.Generic.IList<Data> collDatas = null;
            if (strField == "")
                collDatas = GetDatas();
            else
                collDatas = GetDatas(strField, strValue, strOrderBy);

            return CreateDS(collDatas);
        }

        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            System.Collections.Generic.IList<Data> collDatas = null;
            collDatas = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(collDatas);
        }

        /// <summary>
        /// Builds rows in the first table of the schema from Data.DS, one per point in list order.
        /// The names written here must all exist in that schema, or the DataRow indexer throws
        /// ArgumentException, so a new property needs a column in Data.DS and a line here. An empty
        /// list yields an empty table.
        /// </summary>
        private static DataSet CreateDS(System.Collections.Generic.IList<Data> datarets)
        {
            DataSet ds_Datas = Data.DS;
            for (int intI = 0; intI < datarets.Count; intI++)
            {
                DataRow dr = ds_Datas.Tables[0].NewRow();
                dr["id"] = datarets[intI].id;
                dr["GUIDs"] = datarets[intI].GUIDs;
                dr["CreateDateTime"] = datarets[intI].CreateDateTime;
                dr["CreateUser"] = datarets[intI].CreateUser;
                dr["CreateMachine"] = datarets[intI].CreateMachine;
                dr["ChangeDateTime"] = datarets[intI].ChangeDateTime;
                dr["ChangeUser"] = datarets[intI].ChangeUser;
                dr["ChangeMachine"] = datarets[intI].ChangeMachine;
                dr["Inactive"] = datarets[intI].Inactive;
                dr["Notes"] = datarets[intI].Notes;
                dr["Latitude"] = datarets[intI].Latitude;
                dr["Longitude"] = datarets[intI].Longitude;
                dr["tblSourceGUIDs"] = datarets[intI].tblSourceGUIDs;
                dr["GeoType"] = datarets[intI].GeoType;
                dr["tblSynchronizeGUIDs"] = datarets[intI].tblSynchronizeGUIDs;

                ds_Datas.Tables[0].Rows.Add(dr);
            }
            return ds_Datas;
        }
        /// <summary>
        /// The first stored point whose GUIDs equals the node's GUIDs text is updated; otherwise a
        /// new Data is filled. GUIDs must be present, because a missing child makes the indexer
        /// return null and the InnerText call throw outside any catch.
        /// </summary>
        public static Data save(System.Xml.XmlNode xmlNodeRow, bool blnSync)
        {
            System.Collections.Generic.IList<Data> collDatas
                 = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            Data dbDataSave = null;
            if ((collDatas == null) || (collDatas.Count == 0))
                dbDataSave = new Data();
            else
                dbDataSave = collDatas[0];

            // When syncing, a false result from CompareSyncDates returns the object as found,
            // without copying or saving anything.
            if (blnSync)
            {
                if (!DataControl.Contracts.CommonFunctions.CompareSyncDates(dbDataSave, xmlNodeRow))
                    return dbDataSave;
            }

            dbDataSave.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // From here each field has its own empty catch. A missing element, or text that fails
            // to convert, keeps the property's stored value (or its default on a new point), and
            // the remaining fields still copy.
            try
            {
                dbDataSave.CreateDateTime = Convert.ToDateTime(xmlNodeRow["CreateDateTime"].InnerText);
            }
            catch { }
            try
            {
                dbDataSave.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            }
            catch { }
            try
            {
                dbDataSave.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
            }
            catch { }
            try
            {
                dbDataSave.ChangeDateTime = Convert.ToDateTime(xmlNodeRow["ChangeDateTime"].InnerText);
            }
            catch { }
            try
            {
                dbDataSave.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            }
            catch { }
            try
            {
                dbDataSave.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            }
            catch { }
            try
            {
                dbDataSave.Inactive = Convert.ToInt32(xmlNodeRow["Inactive"].InnerText);
            }
            catch { }
            try
            {
                dbDataSave.Notes = xmlNodeRow["Notes"].InnerText;
            }
            catch { }
            // Example: "47.25" gives 47.25m. A comma is read as a group separator, so "47,25"
            // gives 4725m. Text with letters throws and keeps the old value.
            try
            {
                // Coordinates are read with a period as the decimal separator, whatever the
                // device culture.
                dbDataSave.Latitude = Convert.ToDecimal(xmlNodeRow["Latitude"].InnerText, CultureInfo.InvariantCulture);
            }
            catch { }
            try
            {
                dbDataSave.Longitude = Convert.ToDecimal(xmlNodeRow["Longitude"].InnerText, CultureInfo.InvariantCulture);
            }
            catch { }
            try
            {
                dbDataSave.tblSourceGUIDs = xmlNodeRow["tblSourceGUIDs"].InnerText;
            }
            catch { }
            try
            {
                dbDataSave.GeoType = xmlNodeRow["GeoType"].InnerText;
            }
            catch { }
            try
            {
                dbDataSave.Notes = xmlNodeRow["Notes"].InnerText;
            }
            catch { }
            try
            {
                dbDataSave.tblSynchronizeGUIDs = xmlNodeRow["tblSynchronizeGUIDs"].InnerText;
            }
            catch { }

            // The repository's int result is dropped; callers receive the point object.
            SaveData(dbDataSave, blnSync);
            return dbDataSave;
        }
        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }


        public static Data GetDatas(int id)
        {
            return DataControl.Data.GeoTracking.Repository.GetDatas(id);
        }

        public static System.Collections.Generic.IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            // Copies the repository's sequence into a new List, so save can read Count and index
            // the first match.
            return new List<Data>(DataControl.Data.GeoTracking.Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static System.Collections.Generic.IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            // How the field and value arrays combine into a filter is left to the repository.
            return new List<Data>(DataControl.Data.GeoTracking.Repository.GetDatas(strField, strValue, strOrderBy));
        }
        
        public static System.Collections.Generic.IList<Data> GetDatas()
        {
            return (new List<Data>(DataControl.Data.GeoTracking.Repository.GetDatas()));
        }


        public static System.Collections.Generic.IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return (new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax)));
        }
       

        public static int SaveData(Data item)
        {
            return DataControl.Data.GeoTracking.Repository.SaveData(item);
        }

        /// <summary>
        /// save always uses this overload, passing its own blnSync flag on unchanged.
        /// </summary>
        public static int SaveData(Data item, bool blnSync)
        {
            return DataControl.Data.GeoTracking.Repository.SaveData(item, blnSync);
        }
        public static int DeleteData(Data item)
        {
            return DataControl.Data.GeoTracking.Repository.DeleteData(item);
        }

    }
}
