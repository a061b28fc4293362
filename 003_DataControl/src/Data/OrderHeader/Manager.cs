/*
 * Moves order-header records between XML rows, stored records and DataSets, and assigns order
 * numbers. GetDS and GetDSBetween read records through the Repository and copy each into the first
 * table of Data.DS. save matches an XML row to a stored record by GUID, optionally defers to
 * CommonFunctions.CompareSyncDates, copies each field it can read, fills an empty order number and
 * saves. save and SaveData both take new numbers from createOrderNumber, which shares the static
 * counter c_intCount, so numbers made in one second differ by their suffix.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Xml;

using System.Data;


using DataControl.Contracts;

namespace DataControl.Data.OrderHeader
{
    public static class Manager
    {
        /// <summary>
        /// Counts every order number generated since the class was loaded. It is never reset, so
        /// the suffix keeps growing for the life of the process.
        /// </summary>
        private static int c_intCount;

        #region Methods

        static Manager()
        {
        }

        /// <summary>
        /// Get the DataSet
        /// </summary>
        public static System.Data.DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;

            // An empty strField reads all records and ignores the other two arguments. GetDS()
            // reaches this branch by passing three empty strings.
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

            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        private static System.Data.DataSet CreateDS(IList<Data> datarets)
        {
            // DataRow's string indexer throws on an unknown column, so each name below must be one
            // that Data.DS adds or inherits from basicDS. An empty list gives a DataSet with no
            // rows.
            System.Data.DataSet objDataSet = Data.DS;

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
                objRow["CustomerNumber"] = datarets[i].CustomerNumber;
                objRow["StartDate"] = datarets[i].StartDate;
                objRow["LocationCode"] = datarets[i].LocationCode;
                objRow["PO"] = datarets[i].PO;
                objRow["Department"] = datarets[i].Department;
                objRow["Version"] = datarets[i].Version;
                objRow["TotalCount"] = datarets[i].TotalCount;
                objRow["TotalCases"] = datarets[i].TotalCases;
                objRow["TotalCubes"] = datarets[i].TotalCubes;
                objRow["TotalWeight"] = datarets[i].TotalWeight;
                objRow["Status"] = datarets[i].Status;
                objRow["Confirmation"] = datarets[i].Confirmation;
                objRow["TotalCost"] = datarets[i].TotalCost;

                objDataSet.Tables[0].Rows.Add(objRow);
            }

            return objDataSet;
        }

        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            // The first record with the same GUIDs value is updated. A row without a GUIDs element
            // throws here, outside every try block.
            IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "OrderNumber");

            Data objData = null;

            if (datarets == null || datarets.Count .Equals(0) )
            {
                objData = new Data();
            }
            else
            {
                objData = datarets[0];
            }

            // With blnSync set, a false result from CompareSyncDates returns the record without
            // writing anything. That record may be a new, unsaved Data.
            if (blnSync)
            {
                if (!CommonFunctions.CompareSyncDates(objData, xmlNodeRow))
                {
                    return objData;
                }
            }

            // Each field below has its own try block. A missing element makes the indexer return
            // null and the access throw, and bad text makes Parse throw. Either way, only that
            // property keeps its previous value.
            objData.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            try
            {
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
                objData.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText);
            }
            catch
            {
            }
          
            try
            {
                // An empty OrderNumber element is replaced inside the XML node itself, so the
                // caller's document also carries the generated number. A missing element throws,
                // and the record keeps its old number.
                if (xmlNodeRow["OrderNumber"].InnerText == "")
                {
                    xmlNodeRow["OrderNumber"].InnerText = createOrderNumber();
                }
                objData.OrderNumber = xmlNodeRow["OrderNumber"].InnerText;
            }
            catch
            {
            }
            try
            {
                objData.CustomerNumber = xmlNodeRow["CustomerNumber"].InnerText;
            }
            catch
            {
            }
            try
            {
                // StartDate is parsed with the current culture, unlike TotalWeight below.
                objData.StartDate = DateTime.Parse(xmlNodeRow["StartDate"].InnerText);
            }
            catch
            {
            }
            try
            {
                objData.LocationCode = xmlNodeRow["LocationCode"].InnerText;
            }
            catch
            {
            }
            try
            {
                objData.Department = xmlNodeRow["Department"].InnerText;
            }
            catch
            {
            }

            try
            {
                objData.PO = xmlNodeRow["PO"].InnerText;
            }
            catch
            {
            }

                try
            {
                        objData.Version = xmlNodeRow["Version"].InnerText;
            }
            catch
            {
            }


            try
            {
                objData.TotalCount = int.Parse(xmlNodeRow["TotalCount"].InnerText);
            }
            catch
            {
            }
            try
            {
                objData.TotalCases = int.Parse(xmlNodeRow["TotalCases"].InnerText);
            }
            catch
            {
            }

            try
            {
                objData.TotalCubes = int.Parse(xmlNodeRow["TotalCubes"].InnerText);
            }
            catch
            {
            }
            try
            {
                // The invariant culture makes "12.50" parse as twelve and a half whatever the
                // machine's locale. The int fields here are parsed with the current culture.
                objData.TotalWeight = decimal.Parse(xmlNodeRow["TotalWeight"].InnerText, CultureInfo.InvariantCulture);
            }
            catch
            {
            }
            try
            {
                objData.Status = xmlNodeRow["Status"].InnerText;
            }
            catch
            {
            }
             try
            {
                objData.Confirmation = xmlNodeRow["Confirmation"].InnerText;
            }
            catch
            {
            }
             try
            {
                objData.TotalCost = int.Parse(xmlNodeRow["TotalCost"].InnerText);
            }
            catch
            {
            }

            // SaveData checks OrderNumber again, so a record whose number is still empty gets one
            // before it is written. The returned count is dropped.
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

        /// <summary>
        /// Copying the sequence into a List runs the query once and gives the Count and indexer
        /// used by save and CreateDS.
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
            return new List<Data>(Repository.GetDatasChanged(p_dtStart,p_dtMax));
        }


        public static int SaveData(Data item)
        {
            // Plain saves go through the same order-number check as sync saves.
            return SaveData(item, false);
        }

        /// <summary>
        /// blnSync is passed to the repository, so a sync save keeps the row's own change stamps.
        /// </summary>
        public static int SaveData(Data item, bool blnSync)
        {
            // Only an empty string triggers a new number. A null OrderNumber passes through
            // unchanged, for example on a new Data whose XML lacked the element.
            if (item.OrderNumber == "")
            {
                item.OrderNumber = createOrderNumber();
            }
            return Repository.SaveData(item, blnSync);
        }

        public static int DeleteData(Data item)
        {
            return Repository.DeleteData(item);
        }

        /// <summary>
        /// Builds the zero-padded date and time to the second, then the counter; e.g.
        /// 2024-03-05 09:07:04 with count 12 gives "2024030509070412". The fixed-width time keeps
        /// different times apart, and after a restart the counter starts again in a later second.
        /// </summary>
        public static string createOrderNumber()
        {
            // The counter is not padded, so the suffix widens as it grows: count 9 gives a
            // 15-character number, and count 10 gives 16.
            c_intCount++;
            return DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + c_intCount.ToString();
        }
        #endregion
    }
}
