/*
 * Static facade over the ProductByCustomerPrice Repository. Price entries are read as lists of
 * Data or, through CreateDS, as a DataSet with one row per entry. save merges an XML row into the
 * stored entry that has the same GUIDs and writes it back. GetDS, GetDSBetween and save all read
 * through the GetDatas overloads, which copy repository results into new lists. Price is parsed
 * independently of culture; dates and quantities use the current culture.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using DataControl.Data.ProductByCustomerPrice;

namespace DataControl.Data.ProductByCustomerPrice
{
    public static class Manager
    {
        static Manager()
        {
        }
        /// <summary>
        /// Only an exactly empty strField returns every entry, ignoring strValue and strOrderBy;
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
        /// Appends one row per entry, in list order, to the first table of the schema from Data.DS.
        /// Each name written must exist in that schema, or the DataRow indexer throws
        /// ArgumentException, so a new property needs a column there and a line here. An empty list
        /// gives an empty table.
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
                dr["tblProductByCustomerGUIDs"] = datarets[intI].tblProductByCustomerGUIDs;
                dr["FromQuantity"] = datarets[intI].FromQuantity;
                dr["ToQuantity"] = datarets[intI].ToQuantity;
                dr["Price"] = datarets[intI].Price;

                ds_Datas.Tables[0].Rows.Add(dr);
            }
            return ds_Datas;
        }
        /// <summary>
        /// The first stored entry whose GUIDs equals the node's GUIDs text is updated; otherwise a
        /// new Data is filled. The GUIDs child is required, because a missing one makes the indexer
        /// return null and InnerText throw outside any catch.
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

            // When syncing, a false result from CompareSyncDates returns the object as found, with
            // nothing copied or saved.
            if (blnSync)
            {
                if (!DataControl.Contracts.CommonFunctions.CompareSyncDates(dbDataSave, xmlNodeRow))
                    return dbDataSave;
            }

            dbDataSave.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Every field after GUIDs has its own empty catch, so a missing element or
            // unconvertible text keeps that property's stored or default value while the others
            // still copy.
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
                dbDataSave.tblProductByCustomerGUIDs = xmlNodeRow["tblProductByCustomerGUIDs"].InnerText;
            }
            catch { }
            // Example: "10" becomes 10; "10.5" or empty text throws FormatException, and the
            // quantity keeps its old value.
            try
            {
                dbDataSave.FromQuantity = Convert.ToInt32(xmlNodeRow["FromQuantity"].InnerText);
            }
            catch { }
            try
            {
                dbDataSave.ToQuantity = Convert.ToInt32(xmlNodeRow["ToQuantity"].InnerText);
            }
            catch { }
            // Example: "12.50" becomes 12.50m. "1,250.00" also parses, to 1250.00m, because the
            // comma is a group separator here.
            try
            {
                // Price is read with a period as the decimal separator, whatever the device
                // culture.
                dbDataSave.Price = Convert.ToDecimal(xmlNodeRow["Price"].InnerText, CultureInfo.InvariantCulture);
            }
            catch { }

            // The repository's int result is dropped; callers receive the price object.
            SaveData(dbDataSave, blnSync);
            return dbDataSave;
        }
        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }


        public static Data GetDatas(int id)
        {
            return DataControl.Data.ProductByCustomerPrice.Repository.GetDatas(id);
        }

        public static System.Collections.Generic.IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            // Copies the repository's sequence into a new List so save can read Count and take the
            // first match by index.
            return new List<Data>(DataControl.Data.ProductByCustomerPrice.Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static System.Collections.Generic.IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return new List<Data>(DataControl.Data.ProductByCustomerPrice.Repository.GetDatas(strField, strValue, strOrderBy));
        }
        
        public static System.Collections.Generic.IList<Data> GetDatas()
        {
            return (new List<Data>(DataControl.Data.ProductByCustomerPrice.Repository.GetDatas()));
        }


        public static System.Collections.Generic.IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return (new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax)));
        }
       

        public static int SaveData(Data item)
        {
            return DataControl.Data.ProductByCustomerPrice.Repository.SaveData(item);
        }

        public static int SaveData(Data item, bool blnSync)
        {
            return DataControl.Data.ProductByCustomerPrice.Repository.SaveData(item, blnSync);
        }
        public static int DeleteData(Data item)
        {
            return DataControl.Data.ProductByCustomerPrice.Repository.DeleteData(item);
        }

    }
}
