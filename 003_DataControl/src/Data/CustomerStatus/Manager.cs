/*
 * Static facade over the customer-status Repository. Reads come back as lists of Data or, through
 * CreateDS, as a DataSet with one row per record. save merges an incoming XML row into the stored
 * record that has the same GUIDs and writes it back. GetDS, GetDSBetween and save all read through
 * the GetDatas overloads, which copy repository results into new lists, and the class keeps no
 * state of its own.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace DataControl.Data.CustomerStatus
{
    public static class Manager
    {
        static Manager()
        {
        }
        /// <summary>
        /// Only an exactly empty strField takes the unfiltered path, and then strValue and
        /// strOrderBy are ignored. A null strField is not equal to "" and goes to the filtered
        /// overload. For example, GetDS("", "x", "Name") returns every record, not just those
        /// matching x.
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
        /// Fills the first table of the schema DataSet from Data.DS, one row per entity in list
        /// order. Every column name written here must exist in that schema, or the DataRow indexer
        /// throws ArgumentException, so a new property on Data needs both a column and a line here.
        /// An empty list gives the table with no rows.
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
                dr["Name"] = datarets[intI].Name;
                ds_Datas.Tables[0].Rows.Add(dr);
            }
            return ds_Datas;
        }
        /// <summary>
        /// The first stored record whose GUIDs equals the node's GUIDs text is reused; otherwise a
        /// fresh Data is filled. The GUIDs child is required, because a missing element makes the
        /// indexer return null and InnerText throw outside any catch.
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

            // In sync mode, a false result from CompareSyncDates returns the object as found, with
            // nothing copied and nothing saved.
            if (blnSync)
            {
                if (!DataControl.Contracts.CommonFunctions.CompareSyncDates(dbDataSave, xmlNodeRow))
                    return dbDataSave;
            }

            dbDataSave.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each field after GUIDs has its own empty catch. A missing element, or text that
            // fails to convert, leaves that property as it was (stored or default) while the rest
            // still copy. Convert.ToDateTime parses with the current culture.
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
            // Example: Inactive text "1" becomes 1; "yes" throws FormatException and the previous
            // value stays.
            try
            {
                dbDataSave.Inactive = Convert.ToInt32(xmlNodeRow["Inactive"].InnerText);
            }
            catch { }
            try
            {
                dbDataSave.Name = xmlNodeRow["Name"].InnerText;
            }
            catch { }

            // The repository's int result is not passed on; callers get the updated object.
            SaveData(dbDataSave, blnSync);
            return dbDataSave;
        }
        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }


        public static Data GetDatas(int id)
        {
            return DataControl.Data.CustomerStatus.Repository.GetDatas(id);
        }

        public static System.Collections.Generic.IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            // Copies the repository's sequence into a new List so callers, save among them, can
            // use Count and index it.
            return new List<Data>(DataControl.Data.CustomerStatus.Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static System.Collections.Generic.IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return new List<Data>(DataControl.Data.CustomerStatus.Repository.GetDatas(strField, strValue, strOrderBy));
        }
        
        public static System.Collections.Generic.IList<Data> GetDatas()
        {
            return (new List<Data>(DataControl.Data.CustomerStatus.Repository.GetDatas()));
        }


        public static System.Collections.Generic.IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return (new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax)));
        }
       

        public static int SaveData(Data item)
        {
            return DataControl.Data.CustomerStatus.Repository.SaveData(item);
        }

        public static int SaveData(Data item, bool blnSync)
        {
            return DataControl.Data.CustomerStatus.Repository.SaveData(item, blnSync);
        }
        public static int DeleteData(Data item)
        {
            return DataControl.Data.CustomerStatus.Repository.DeleteData(item);
        }

    }
}
