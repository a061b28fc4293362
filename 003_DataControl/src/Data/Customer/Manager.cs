/*
 * Static facade over Repository for customer records. Each read copies its results into a List.
 * GetDS and GetDSBetween return the results as a DataSet built from Data.DS, and save merges one
 * XML row into a stored record. The merge finds an existing record by its GUIDs value, optionally
 * checks sync dates, copies each XML field it can read, then calls SaveData. SaveData inserts the
 * record when its id is 0 and updates it otherwise.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using DataControl.Contracts;

namespace DataControl.Data.Customer
{
    public static class Manager
    {
        static Manager()
        {
        }

        /// <summary>
        /// An empty strField returns every customer and ignores the other two arguments. A null
        /// strField is passed on to the field search, which rejects it with ArgumentException.
        /// </summary>
        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;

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
        /// Copies each record into a new row of a fresh Data.DS table. Column lookup by name
        /// ignores case when there is no exact match, so "id" finds the "ID" column. Values are
        /// stored as strings because the template columns are untyped.
        /// </summary>
        private static DataSet CreateDS(IList<Data> datarets)
        {
            DataSet retDS = Data.DS;

            for (int q = 0; q < datarets.Count; q++)
            {
                DataRow dr = retDS.Tables[0].NewRow();

                dr["id"] = datarets[q].id;
                dr["GUIDs"] = datarets[q].GUIDs;
                dr["CreateDateTime"] = datarets[q].CreateDateTime;
                dr["CreateUser"] = datarets[q].CreateUser;
                dr["CreateMachine"] = datarets[q].CreateMachine;
                dr["ChangeDateTime"] = datarets[q].ChangeDateTime;
                dr["ChangeUser"] = datarets[q].ChangeUser;
                dr["ChangeMachine"] = datarets[q].ChangeMachine;
                dr["Inactive"] = datarets[q].Inactive;
                dr["Name"] = datarets[q].Name;
                dr["tblCustomerStatusGUIDs"] = datarets[q].tblCustomerStatusGUIDs;
                dr["tblSalesRepGUIDs"] = datarets[q].tblSalesRepGUIDs;
                dr["AccountNum"] = datarets[q].AccountNum;
                dr["tblTaxCodeGUIDs"] = datarets[q].tblTaxCodeGUIDs;
                dr["tblTypeCodeGUIDs"] = datarets[q].tblTypeCodeGUIDs;
                dr["RouteDays"] = datarets[q].RouteDays;
                dr["Contact"] = datarets[q].Contact;
                dr["CreditLimit"] = datarets[q].CreditLimit;
                dr["PORequired"] = datarets[q].PORequired;
                dr["StartDate"] = datarets[q].StartDate;
                dr["EndDate"] = datarets[q].EndDate;
                dr["Cust_PriceCode"] = datarets[q].Cust_PriceCode;

                retDS.Tables[0].Rows.Add(dr);
            }

            return retDS;
        }
        /// <summary>
        /// The GUIDs element is required: if it is missing, the lookup on the next line throws
        /// before anything is saved. Every other element is optional.
        /// </summary>
        public static Data save(System.Xml.XmlNode xmlNodeRow, bool blnSync)
        {
            IList<Data> datarets = Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
            Data dataret = null;

            // No match gives a new record with id 0, which SaveData later inserts. A match reuses
            // the stored record, so SaveData updates it.
            if (datarets == null || datarets.Count == 0)
            {
                dataret = new Data();
            }
            else
            {
                dataret = datarets[0];
            }

            // In sync mode, a false result from CompareSyncDates returns the record as it is,
            // without copying fields or saving.
            if (blnSync) if (!CommonFunctions.CompareSyncDates(dataret, xmlNodeRow)) return dataret;

            // Each field below is copied in its own try. A missing element (a null node) or text
            // that fails to parse leaves that field at its previous value, and copying goes on
            // with the next field.
            dataret.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            try
            {
                // DateTime.Parse uses the current culture, so date text must match the device's
                // format. CreditLimit, by contrast, is parsed with the invariant culture.
                dataret.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            }
            catch { }
            try
            {
                dataret.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            }
            catch { }
            try { dataret.CreateMachine = xmlNodeRow["CreateMachine"].InnerText; }
            catch { }
            try
            {
                dataret.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            }
            catch { }
            try
            {
                dataret.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            }
            catch { }
            try
            {
                dataret.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            }
            catch { }
            try { dataret.Inactive = Int32.Parse(xmlNodeRow["Inactive"].InnerText); }
            catch { }
            try
            {
                dataret.Name = xmlNodeRow["Name"].InnerText;
            }
            catch { }
            try
            {
                dataret.tblCustomerStatusGUIDs = xmlNodeRow["tblCustomerStatusGUIDs"].InnerText;
            }
            catch { }
            try
            {
                dataret.tblSalesRepGUIDs = xmlNodeRow["tblSalesRepGUIDs"].InnerText;
            }
            catch { }
            try
            {
                dataret.AccountNum = xmlNodeRow["AccountNum"].InnerText;
            }
            catch { }
            try
            {
                dataret.tblTaxCodeGUIDs = xmlNodeRow["tblTaxCodeGUIDs"].InnerText;
            }
            catch { }

            try
            {
                dataret.tblTypeCodeGUIDs = xmlNodeRow["tblTypeCodeGUIDs"].InnerText;
            }
            catch { }
            try
            {
                dataret.RouteDays = Int32.Parse(xmlNodeRow["RouteDays"].InnerText);
            }
            catch { }
            try
            {
                dataret.Contact = xmlNodeRow["Contact"].InnerText;
            }
            catch { }
            try
            {
                // Invariant culture means "1234.50" always reads as one thousand two hundred
                // thirty-four and a half, whatever the device's culture.
                dataret.CreditLimit = decimal.Parse(xmlNodeRow["CreditLimit"].InnerText, CultureInfo.InvariantCulture);
            }
            catch { }
            try { dataret.PORequired = Int32.Parse(xmlNodeRow["PORequired"].InnerText); }
            catch { }
            try
            {
                dataret.StartDate = DateTime.Parse(xmlNodeRow["StartDate"].InnerText);
            }
            catch { }
            try
            {
                dataret.EndDate = DateTime.Parse(xmlNodeRow["EndDate"].InnerText);
            }
            catch { }
            try { dataret.Cust_PriceCode = Int32.Parse(xmlNodeRow["Cust_PriceCode"].InnerText); }
            catch { }
            // In sync mode the GUIDs and stamps taken from the XML are stored unchanged. Otherwise
            // an update overwrites the change stamps with the local user, machine and time.
            Manager.SaveData(dataret, blnSync);
            return dataret;
        }


        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }


        public static Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }
        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            // Wrapping the results in a List runs the query now and gives callers an indexable
            // copy.
            return new System.Collections.Generic.List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return new System.Collections.Generic.List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static IList<Data> GetDatas()
        {
            return new System.Collections.Generic.List<Data>(Repository.GetDatas());
        }
        public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return new System.Collections.Generic.List<Data>(Repository.GetDatasChanged(p_dtStart,p_dtMax));
        }
        public static int SaveData(Data item)
        {
            return Repository.SaveData(item);
        }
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
