/*
 * Moves customer ship-to cabinet records between the Repository, DataSet tables and XML rows.
 * Reads go through the GetDatas overloads, which copy the Repository results into a new List.
 * CreateDS turns such a list into rows of the DataSet from Data.DS, one row per record, filling
 * the columns by name. save looks a record up by the GUIDs element of an XML row and may stop
 * early when CompareSyncDates returns false. Otherwise it copies each element it can read onto the
 * record and writes the record with SaveData.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using DataControl.Contracts;

namespace DataControl.Data.CustomerShipToCabinet
{
    public static class Manager
    {
        /// <summary>
        /// Only an empty strField selects every record, ignoring strValue and strOrderBy, so
        /// GetDS("", "x", "Name") returns all rows. Null or any other text goes to the filtered
        /// GetDatas overload.
        /// </summary>
        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<DataControl.Data.CustomerShipToCabinet.Data> datarets = null;
            if (strField == "")
                datarets = GetDatas();
            else
                datarets = GetDatas(strField, strValue, strOrderBy);
            return CreateDS(datarets);
        }
        /// <summary>
        /// Builds the DataSet from whatever GetDatasChanged returns for p_dtStart to p_dtMax; how
        /// the two bounds are applied is left to the Repository.
        /// </summary>
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<DataControl.Data.CustomerShipToCabinet.Data> datarets = null;
            datarets = GetDatasChanged(p_dtStart,p_dtMax);
            return CreateDS(datarets);
        }

        /// <summary>
        /// Starts from a DataSet taken from Data.DS and appends one row per record to its first
        /// table, in list order, so an empty list yields the table with no rows. A null list would
        /// throw at Count, but the GetDatas wrappers always build a new List and so never return
        /// null. Each column is set by name, so a name missing from Data.DS makes the row indexer
        /// throw.
        /// </summary>
        private static DataSet CreateDS(IList<DataControl.Data.CustomerShipToCabinet.Data> datarets)
        {
            DataSet ds = DataControl.Data.CustomerShipToCabinet.Data.DS;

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
                dr["Name"] = datarets[i].Name;
                dr["tblCustomerShipToGUIDs"] = datarets[i].tblCustomerShipToGUIDs;
                dr["Description"] = datarets[i].Description;
                dr["tblServiceGUIDs"] = datarets[i].tblServiceGUIDs;
                dr["tblProductGroupGUIDs"] = datarets[i].tblProductGroupGUIDs;
                dr["Make"] = datarets[i].Make;
                dr["Model"] = datarets[i].Model;
                dr["SerialNum"] = datarets[i].SerialNum;
                dr["InstallDate"] = datarets[i].InstallDate;
                dr["ActualInstallDate"] = datarets[i].ActualInstallDate;
                dr["PartsWarrantyDate"] = datarets[i].PartsWarrantyDate;
                dr["LaborWarrantyDate"] = datarets[i].LaborWarrantyDate;
                dr["RefNum"] = datarets[i].RefNum;
                dr["MemoField"] = datarets[i].MemoField;
                dr["ServiceAgreement"] = datarets[i].ServiceAgreement;

                ds.Tables[0].Rows.Add(dr);
            }
            return ds;
        }

        /// <summary>
        /// Updates the stored record whose GUIDs matches the XML row, or builds a new one when
        /// there is no match, then saves it and returns it. The GUIDs read sits outside any try, so
        /// a row without a GUIDs element throws a NullReferenceException before anything is saved.
        /// </summary>
        public static DataControl.Data.CustomerShipToCabinet.Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            IList<DataControl.Data.CustomerShipToCabinet.Data> datarets = DataControl.Data.CustomerShipToCabinet.Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            DataControl.Data.CustomerShipToCabinet.Data item = null;
            // When several records share the same GUIDs, only the first one returned is updated.
            if (datarets == null || datarets.Count == 0)
            {
                item = new DataControl.Data.CustomerShipToCabinet.Data();
            }
            else
            {
                item = datarets[0];
            }

            // With blnSync set, a false result from CompareSyncDates returns the record as found
            // (or the new, unsaved one) with no fields copied and nothing written.
            if (blnSync)
            {
                if (DataControl.Contracts.CommonFunctions.CompareSyncDates(item, xmlNodeRow) == false)
                    return item;
            }

            item.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each field sits in its own try, so a missing element (the indexer yields null) or
            // text that fails to parse leaves only that property as it was. That is the stored
            // value on an existing record, or the type default on a new one. For example, Inactive
            // text "yes" makes int.Parse throw, Inactive keeps its old value, and the remaining
            // fields are still copied.
            try
            {
                // DateTime.Parse reads the text with the current culture, so the same string can
                // give different dates under different regional settings.
                item.CreateDateTime = System.DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            }
            catch { }
            try
            {
                item.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            }
            catch { }
            try
            {
                item.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
            }
            catch { }
            try
            {
                item.ChangeDateTime = System.DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            }
            catch { }
            try
            {
                item.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            }
            catch { }
            try
            {
                item.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            }
            catch { }
            try
            {
                item.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText);
            }
            catch { }
            try
            {
                item.Name = xmlNodeRow["Name"].InnerText;
            }
            catch { }
            try
            {
                item.tblCustomerShipToGUIDs = xmlNodeRow["tblCustomerShipToGUIDs"].InnerText;
            }
            catch { }
            try
            {
                item.Description = xmlNodeRow["Description"].InnerText;
            }
            catch { }
            try
            {
                item.tblServiceGUIDs = xmlNodeRow["tblServiceGUIDs"].InnerText;
            }
            catch { }
            try
            {
                item.tblProductGroupGUIDs = xmlNodeRow["tblProductGroupGUIDs"].InnerText;
            }
            catch { }
            try
            {
                item.Make = xmlNodeRow["Make"].InnerText;
            }
            catch { }
            try
            {
                item.Model = xmlNodeRow["Model"].InnerText;
            }
            catch { }
            try
            {
                item.SerialNum = xmlNodeRow["SerialNum"].InnerText;
            }
            catch { }
            try
            {
                item.InstallDate = System.DateTime.Parse(xmlNodeRow["InstallDate"].InnerText);
            }
            catch { }
            try
            {
                item.ActualInstallDate = int.Parse(xmlNodeRow["ActualInstallDate"].InnerText);
            }
            catch { }
            try
            {
                item.PartsWarrantyDate = System.DateTime.Parse(xmlNodeRow["PartsWarrantyDate"].InnerText);
            }
            catch { }
            try
            {
                item.LaborWarrantyDate = System.DateTime.Parse(xmlNodeRow["LaborWarrantyDate"].InnerText);
            }
            catch { }
            try
            {
                item.RefNum = xmlNodeRow["RefNum"].InnerText;
            }
            catch { }
            try
            {
                item.MemoField = xmlNodeRow["MemoField"].InnerText;
            }
            catch { }
            try
            {
                item.ServiceAgreement = int.Parse(xmlNodeRow["ServiceAgreement"].InnerText);
            }
            catch { }

            // Passes blnSync on unchanged to the Repository save.
            DataControl.Data.CustomerShipToCabinet.Manager.SaveData(item, blnSync);
            return item;
        }

        public static DataSet GetDS()
        {
            // An empty field name makes GetDS return every record.
            return GetDS("", "", "");
        }

        /// <summary>
        /// Fetches a single record by numeric id and returns it as-is, without the List copy the
        /// other reads make.
        /// </summary>
        public static DataControl.Data.CustomerShipToCabinet.Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }
        /// <summary>
        /// Copies the Repository results into a new List, so callers get an IList they can index
        /// and change without affecting the source enumeration.
        /// </summary>
        public static IList<DataControl.Data.CustomerShipToCabinet.Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return new List<DataControl.Data.CustomerShipToCabinet.Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }
        /// <summary>
        /// Takes arrays of field names and values, handed unchanged to the Repository.
        /// </summary>
        public static IList<DataControl.Data.CustomerShipToCabinet.Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return new List<DataControl.Data.CustomerShipToCabinet.Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }
        public static IList<DataControl.Data.CustomerShipToCabinet.Data> GetDatas()
        {
            return new List<DataControl.Data.CustomerShipToCabinet.Data>(Repository.GetDatas());
        }
        public static IList<DataControl.Data.CustomerShipToCabinet.Data> GetDatasChanged(DateTime p_dtStart,DateTime p_dtMax)
        {
            return new List<DataControl.Data.CustomerShipToCabinet.Data>(Repository.GetDatasChanged(p_dtStart,p_dtMax));
        }

        public static int SaveData(DataControl.Data.CustomerShipToCabinet.Data item)
        {
            return Repository.SaveData(item);
        }
        public static int SaveData(DataControl.Data.CustomerShipToCabinet.Data item, bool blnSync)
        {
            return Repository.SaveData(item, blnSync);
        }
        public static int DeleteData(DataControl.Data.CustomerShipToCabinet.Data item)
        {
            return Repository.DeleteData(item);
        }
    }
}
