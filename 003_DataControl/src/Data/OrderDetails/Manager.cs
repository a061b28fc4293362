/*
 * Moves order-detail records between XML rows, stored records and ADO.NET DataSets, and sends
 * every read and write through the Repository's static methods. GetDS and GetDSBetween fetch
 * records, either all of them, those filtered by one field, or those changed within a date range.
 * CreateDS then copies each record into a new row of the first table of Data.DS. save finds a
 * stored record by its GUIDs element, optionally defers to the sync-date check, overwrites fields
 * from the XML node one at a time and writes the record back. The remaining methods wrap the
 * Repository and copy each returned sequence into a List.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using System.Data;


using DataControl.Contracts;

namespace DataControl.Data.OrderDetails
{
    public static class Manager
    {
        #region Methods

        /// <summary>
        /// The constructor is empty and the class has no fields, so each call goes straight to the
        /// Repository.
        /// </summary>
        static Manager()
        {
        }

        /// <summary>
        /// Get the DataSet
        /// </summary>
        public static System.Data.DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;

            // An empty strField returns every record and ignores strValue and strOrderBy. GetDS()
            // passes three empty strings to reach this branch. A null strField does not equal ""
            // and takes the filtered path.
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

        public static System.Data.DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            // The date-range test is done in Repository.GetDatasChanged, so whether the bounds are
            // inclusive is decided there.
            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        private static System.Data.DataSet CreateDS(IList<Data> datarets)
        {
            // DataRow's string indexer throws if a column name is not in the table, so every name
            // used below must match a column that Data.DS defines.
            System.Data.DataSet objDataSet = Data.DS;

            // An empty list gives a DataSet with no rows. A null list throws at Count.
            for (int i = 0; i < datarets.Count; i++)
            {
                DataRow objRow = objDataSet.Tables[0].NewRow();

                objRow["id"] = datarets[i].id;
                objRow["GUIDs"] = datarets[i].GUIDs;
                objRow["CreateDateTime"] = datarets[i].CreateDateTime;
                objRow["CreateUser"] = datarets[i].CreateUser;
                objRow["CreateMachine"] = datarets[i].CreateMachine;
                objRow["ChangeDateTime"] = datarets[i].ChangeDateTime;
                objRow["ChangeUser"] = datarets[i].ChangeUser;
                objRow["ChangeMachine"] = datarets[i].ChangeMachine;
                objRow["Inactive"] = datarets[i].Inactive;

                objRow["OrderNumber"] = datarets[i].OrderNumber;
                objRow["ItemCode"] = datarets[i].ItemCode;
                objRow["Quantity"] = datarets[i].Quantity;

                objDataSet.Tables[0].Rows.Add(objRow);
            }

            return objDataSet;
        }

        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            // The record is found by its GUIDs value, ordered by OrderNumber, and the first match
            // is updated. The GUIDs element is read outside any try block, so a row without it
            // throws before anything is saved.
            IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "OrderNumber");

            Data objData = null;

            // When no stored record has this GUID, the XML row is treated as a new record.
            if (datarets == null || datarets.Count .Equals(0) )
            {
                objData = new Data();
            }
            else
            {
                objData = datarets[0];
            }

            // In sync mode, CommonFunctions.CompareSyncDates decides whether the incoming row
            // should win. If it returns false, the record is returned as it is and nothing is
            // written.
            if (blnSync)
            {
                if (!CommonFunctions.CompareSyncDates(objData, xmlNodeRow))
                {
                    return objData;
                }
            }

            // GUIDs is copied without a guard. Each later field has its own try block, so a
            // missing element or unparsable text leaves that property unchanged: the stored value
            // for an existing record, or the default for a new one.
            objData.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            try
            {
                // DateTime.Parse uses the current culture, so the text must match the thread's
                // date format, or the old value stays.
                objData.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            }
            catch
            {
            }
            try
            {
                objData.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            }
            catch
            {
            }
            try
            {
                objData.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
            }
            catch
            {
            }
            try
            {
                objData.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            }
            catch
            {
            }
            try
            {
                objData.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            }
            catch
            {
            }
            try
            {
                objData.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            }
            catch
            {
            }
            try
            {
                // Inactive and Quantity must be whole numbers. Text such as "2.5" throws, the
                // exception is swallowed, and the previous value stays.
                objData.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText);
            }
            catch
            {
            }
            
            try
            {
                objData.OrderNumber = xmlNodeRow["OrderNumber"].InnerText;
            }
            catch
            {
            }

            try
            {
                objData.ItemCode = xmlNodeRow["ItemCode"].InnerText;
            }
            catch
            {
            }

            try
            {
                objData.Quantity = int.Parse(xmlNodeRow["Quantity"].InnerText);
            }
            catch
            {
            }

            // The count returned by SaveData is dropped, and the caller receives the updated
            // record object instead.
            SaveData(objData, blnSync);

            return objData;
        }

        public static DataSet GetDS()
        {
            return GetDS("","","");
        }

        public static Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }

        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            // Copying into a List runs the query once and gives the Count and indexer that save
            // and CreateDS rely on.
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
            return new List<Data>(Repository.GetDatasChanged(p_dtStart,p_dtMax));
        }


        public static int SaveData(Data item)
        {
            // This overload passes no sync flag to the Repository, while save always uses the
            // two-argument form.
            return Repository.SaveData(item);
        }

        public static int SaveData(Data item, bool blnSync)
        {
            return Repository.SaveData(item,blnSync);
        }

        public static int DeleteData(Data item)
        {
            return Repository.DeleteData(item);
        }

        #endregion
    }
}
