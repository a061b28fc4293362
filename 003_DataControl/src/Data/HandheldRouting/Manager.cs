/*
 * Moves handheld routing records between the Repository, DataSet tables and XML rows, and signals
 * when today's appointments change. Reads go through the GetDatas and GetDatasChanged wrappers,
 * and CreateDS turns their lists into rows of the DataSet from Data.DS. save merges an XML row
 * into the stored record with the same GUIDs before writing it. save and DeleteData call
 * GlobalFunctions.TodaysApptChanged when a record falling on today is changed or removed, always
 * before the Repository write.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using DataControl.Contracts;

namespace DataControl.Data.HandheldRouting
{
    public static class Manager
    {
        /// <summary>
        /// An empty strField returns every record unfiltered and ignores strValue and strOrderBy.
        /// Null or any other text goes to the filtered lookup.
        /// </summary>
        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;
            if (strField == "")
                datarets = GetDatas();
            else
                datarets = GetDatas(strField, strValue, strOrderBy);
            return CreateDS(datarets);
        }
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;
            datarets = GetDatasChanged(p_dtStart, p_dtMax);
            return CreateDS(datarets);
        }

        /// <summary>
        /// Appends one row per record, in list order, to the first table of a DataSet from Data.DS,
        /// setting each column by name; an empty list gives an empty table. Every name used here
        /// must exist in Data.DS, or the row indexer throws.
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
                dr["Sequence"] = datarets[i].Sequence;
                dr["tblCustomerGUIDs"] = datarets[i].tblCustomerGUIDs;
                dr["tblDepartmentGUIDs"] = datarets[i].tblDepartmentGUIDs;
                dr["tblSynchronizeGUIDs"] = datarets[i].tblSynchronizeGUIDs;
                dr["NextServiceDate"] = datarets[i].NextServiceDate;
                dr["tblServiceGUIDs"] = datarets[i].tblServiceGUIDs;
                dr["Subject"] = datarets[i].Subject;
                dr["Description"] = datarets[i].Description;
                dr["StartDateTime"] = datarets[i].StartDateTime;
                dr["CompanyType"] = datarets[i].CompanyType;
                dr["EndDateTime"] = datarets[i].EndDateTime;
                dr["Owner"] = datarets[i].Owner;
                dr["tblCustomerShipToGUIDs"] = datarets[i].tblCustomerShipToGUIDs;
                dr["Completed"] = datarets[i].Completed;
                dr["ActualStartDateTime"] = datarets[i].ActualStartDateTime;
                dr["ActualCompletedDateTime"] = datarets[i].ActualCompletedDateTime;
                dr["TravelStartedDateTime"] = datarets[i].TravelStartedDateTime;
                dr["AppointmentNum"] = datarets[i].AppointmentNum;
                dr["tblMessageReasonGUIDs"] = datarets[i].tblMessageReasonGUIDs;
                dr["FieldNotes"] = datarets[i].FieldNotes;
                dr["tblHandheldRoutingOrigGUIDs"] = datarets[i].tblHandheldRoutingOrigGUIDs;
                dr["tblInvoiceGUIDs"] = datarets[i].tblInvoiceGUIDs;

                ds.Tables[0].Rows.Add(dr);
            }
            return ds;
        }

        /// <summary>
        /// Finds the stored record with the XML row's GUIDs, asking for results ordered by Sequence
        /// and taking the first, or else starts a new one. It then copies every readable element
        /// onto it and saves it with blnSync. A row without a GUIDs element throws a
        /// NullReferenceException here, outside any try.
        /// </summary>
        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            IList<Data> datarets = Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "Sequence");

            Data item = null;
            if (datarets == null || datarets.Count == 0)
            {
                item = new Data();
            }
            else
            {
                item = datarets[0];
            }

            // When syncing, a false result from CompareSyncDates returns the record untouched: no
            // fields copied, no save and no today notification.
            if (blnSync)
            {
                if (DataControl.Contracts.CommonFunctions.CompareSyncDates(item, xmlNodeRow) == false)
                    return item;
            }

            item.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Each property is read in its own try, so a missing element or text that will not
            // parse skips only that property. It keeps its stored value, or the default on a new
            // record.
            try
            {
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
                item.Sequence = int.Parse(xmlNodeRow["Sequence"].InnerText);
            }
            catch { }
            try
            {
                item.tblCustomerGUIDs = xmlNodeRow["tblCustomerGUIDs"].InnerText;
            }
            catch { }
            try
            {
                item.tblDepartmentGUIDs = xmlNodeRow["tblDepartmentGUIDs"].InnerText;
            }
            catch { }
            try
            {
                item.tblSynchronizeGUIDs = xmlNodeRow["tblSynchronizeGUIDs"].InnerText;
            }
            catch { }
            try
            {
                // The incoming date is compared with the current value before it is assigned,
                // since after the assignment the two would always be equal. TodaysApptChanged
                // fires only when the new value falls on today's local date and differs from the
                // old one. Stored yesterday 09:00 with incoming today 10:00 fires; incoming
                // tomorrow does not, whatever it replaces. A new record holds default(DateTime),
                // so any date today fires.
                DateTime dt = System.DateTime.Parse(xmlNodeRow["NextServiceDate"].InnerText);
                if (dt.Date == System.DateTime.Now.Date && item.NextServiceDate != dt)
                {
                    GlobalFunctions.TodaysApptChanged();
                }
                item.NextServiceDate = System.DateTime.Parse(xmlNodeRow["NextServiceDate"].InnerText);
            }
            catch { }
            try
            {
                item.tblServiceGUIDs = xmlNodeRow["tblServiceGUIDs"].InnerText;
            }
            catch { }
            try
            {
                item.CompanyType = int.Parse(xmlNodeRow["CompanyType"].InnerText);
            }
            catch { }
            try
            {
                item.Subject = xmlNodeRow["Subject"].InnerText;
            }
            catch { }
            try
            {
                item.Description = xmlNodeRow["Description"].InnerText;
            }
            catch { }
            try
            {
                // Same check as for NextServiceDate, so a row whose service date and start both
                // move onto today calls TodaysApptChanged twice.
                DateTime dt = System.DateTime.Parse(xmlNodeRow["StartDateTime"].InnerText);
                if (dt.Date == System.DateTime.Now.Date && item.StartDateTime != dt)
                {
                    GlobalFunctions.TodaysApptChanged();
                }
                item.StartDateTime = System.DateTime.Parse(xmlNodeRow["StartDateTime"].InnerText);
            }
            catch { }
            try
            {
                item.EndDateTime = System.DateTime.Parse(xmlNodeRow["EndDateTime"].InnerText);
            }
            catch { }
            try
            {
                item.Owner = xmlNodeRow["Owner"].InnerText;
            }
            catch { }
            try
            {
                item.tblCustomerShipToGUIDs = xmlNodeRow["tblCustomerShipToGUIDs"].InnerText;
            }
            catch { }
            try
            {
                item.Completed = int.Parse(xmlNodeRow["Completed"].InnerText);
            }
            catch { }
            try
            {
                item.ActualStartDateTime = System.DateTime.Parse(xmlNodeRow["ActualStartDateTime"].InnerText);
            }
            catch { }
            try
            {
                item.ActualCompletedDateTime = System.DateTime.Parse(xmlNodeRow["ActualCompletedDateTime"].InnerText);
            }
            catch { }
            try
            {
                item.TravelStartedDateTime = System.DateTime.Parse(xmlNodeRow["TravelStartedDateTime"].InnerText);
            }
            catch { }
            try
            {
                item.tblMessageReasonGUIDs = xmlNodeRow["tblMessageReasonGUIDs"].InnerText;
            }
            catch { }
            try
            {
                item.FieldNotes = xmlNodeRow["FieldNotes"].InnerText;
            }
            catch { }
            try
            {
                item.AppointmentNum = xmlNodeRow["AppointmentNum"].InnerText;
            }
            catch { }
            try
            {
                item.tblHandheldRoutingOrigGUIDs = xmlNodeRow["tblHandheldRoutingOrigGUIDs"].InnerText;
            }
            catch { }
            try
            {
                item.tblInvoiceGUIDs = xmlNodeRow["tblInvoiceGUIDs"].InnerText;
            }
            catch { }

            // Any notifications above have already fired by the time the record is written here.
            SaveData(item, blnSync);
            return item;
        }

        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }

        /// <summary>
        /// Fetches one record by numeric id, without the List copy the other reads make.
        /// </summary>
        public static Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }
        /// <summary>
        /// Each list read copies the Repository enumeration into a new List, so the result is never
        /// null, can be indexed, and can be changed without affecting the source.
        /// </summary>
        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }
        public static IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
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
        /// <summary>
        /// Same range read as above, with an order-by string passed unchanged to the Repository.
        /// </summary>
        public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax, string p_strOrderBy)
        {
            return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax, p_strOrderBy));
        }

        public static int SaveData(Data item)
        {
            return Repository.SaveData(item);
        }
        /// <summary>
        /// Passes blnSync unchanged to the Repository save; save writes through this overload.
        /// </summary>
        public static int SaveData(Data item, bool blnSync)
        {
            return Repository.SaveData(item, blnSync);
        }
        /// <summary>
        /// Calls TodaysApptChanged when either NextServiceDate or StartDateTime has today's date,
        /// then deletes through the Repository. The dates are compared as short date strings, which
        /// means by calendar day only, so a start at 23:59 today still counts.
        /// </summary>
        public static int DeleteData(Data item)
        {
            // The empty catch lets the delete go ahead even when the date check or the
            // notification throws.
            try
            {
                if (item.NextServiceDate.ToShortDateString() == DateTime.Today.ToShortDateString() ||
                    item.StartDateTime.ToShortDateString() == DateTime.Today.ToShortDateString())
                {
                    GlobalFunctions.TodaysApptChanged();
                }
            }
            catch { }
            return Repository.DeleteData(item);
        }
    }
}
