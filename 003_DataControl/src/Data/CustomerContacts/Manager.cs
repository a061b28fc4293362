/*
 * Moves customer contact records between the SQLite repository, ADO.NET DataSets and XML rows.
 * GetDSBetween fetches the records changed in a time window and copies each one into a row of the
 * first table of Data.DS. save matches an XML row to a record by its GUIDs text and, during sync,
 * returns early when CommonFunctions.CompareSyncDates returns false. Otherwise it copies the
 * shared entity fields one by one and stores the record through SaveData. All data access goes
 * through the static Repository, whose first use opens the contacts database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using DataControl.Contracts;

namespace DataControl.Data.CustomerContacts
{
    public static class Manager
    {
        static Manager()
        {
        }

        /// <summary>
        /// Both bounds pass through unchanged; which ends are inclusive is set by
        /// Database.GetItemsChanged.
        /// </summary>
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        /// <summary>
        /// Adds one row to table 0 per record, in list order, holding the nine shared entity
        /// fields. With an empty list, no rows are added. A column name missing from basicDS makes
        /// the DataRow indexer throw.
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

                retDS.Tables[0].Rows.Add(dr);
            }

            return retDS;
        }

        /// <summary>
        /// Upserts one XML row, matched by the GUIDs element. A missing GUIDs element throws before
        /// anything is saved.
        /// </summary>
        public static Data save(System.Xml.XmlNode xmlNodeRow, bool blnSync)
        {
            IList<Data> datarets = Manager.GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");
            Data dataret = null;

            // Only the first of several GUIDs matches is updated. With no match, a new Data with
            // default values is filled and saved.
            if (datarets == null || datarets.Count == 0)
            {
                dataret = new Data();
            }
            else
            {
                dataret = datarets[0];
            }

            // During sync, a false result from CompareSyncDates returns the record unchanged and
            // skips the save.
            if (blnSync) if (!CommonFunctions.CompareSyncDates(dataret, xmlNodeRow)) return dataret;

            dataret.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            // Every field has its own try block. A missing element (the indexer returns null) or
            // unparsable text skips just that field, which keeps its prior value, while the other
            // fields are still copied.
            try
            {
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
            // Inactive needs integer text: "0" gives 0, while "false" fails to parse and is
            // skipped.
            try { dataret.Inactive = Int32.Parse(xmlNodeRow["Inactive"].InnerText); }
            catch { }
            Manager.SaveData(dataret, blnSync);
            return dataret;
        }

        /// <summary>
        /// Materializes the repository sequence into a List, so the query runs now and callers can
        /// count and index the result.
        /// </summary>
        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return new System.Collections.Generic.List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }
        public static IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return new System.Collections.Generic.List<Data>(Repository.GetDatasChanged(p_dtStart,p_dtMax));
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
