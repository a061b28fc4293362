/*
 * Mirrors the invoice manager for message records. Lookups and DataSet building read through the
 * Messages Repository, and save merges one XML row into the record with the same GUIDs, or a new
 * one, before writing it back. CreateDS copies the base fields plus tblSalesRepGUIDsFrom,
 * tblSalesRepGUIDsTo, tblCustomerGUIDs, Subject, Message and tblSynchronizeGUIDs into rows of the
 * Data.DS schema. The GetDatas overloads copy results into Lists so they can be counted and
 * indexed.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

namespace DataControl.Data.Messages
{
    public static class Manager
    {
        #region Fetch array of Items

        /// <summary>
        /// An empty strField returns every message and ignores the other two arguments; any other
        /// value, null included, filters.
        /// </summary>
        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;

            if (strField == "")
                datarets = Manager.GetDatas();
            else
                datarets = Manager.GetDatas(strField, strValue, strOrderBy);

            return CreateDS(datarets);
        }

        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = Manager.GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        /// <summary>
        /// Fills one new row per record, in list order; an empty list yields the bare schema. Every
        /// column name written here must exist in the table from Data.DS, or the indexer throws
        /// ArgumentException.
        /// </summary>
        private static DataSet CreateDS(IList<Data> datarets)
        {
            DataSet ds = Data.DS;
            for (int i = 0; i < datarets.Count; i++)
            {
                DataRow dr = ds.Tables[0].NewRow()
                ;
                dr["id"] = datarets[i].id
                ;
                dr["GUIDs"] = datarets[i].GUIDs
                ;
                dr["CreateDateTime"] = datarets[i].CreateDateTime
                ;
                dr["CreateUser"] = datarets[i].CreateUser
                ;
                dr["CreateMachine"] = datarets[i].CreateMachine
                ;
                dr["ChangeDateTime"] = datarets[i].ChangeDateTime
                ;
                dr["ChangeUser"] = datarets[i].ChangeUser
                ;
                dr["ChangeMachine"] = datarets[i].ChangeMachine
                ;
                dr["Inactive"] = datarets[i].Inactive
                ;
                dr["tblSalesRepGUIDsFrom"] = datarets[i].tblSalesRepGUIDsFrom
                ;
                dr["tblSalesRepGUIDsTo"] = datarets[i].tblSalesRepGUIDsTo
                ;
                dr["tblCustomerGUIDs"] = datarets[i].tblCustomerGUIDs
                ;
                dr["Subject"] = datarets[i].Subject
                ;
                dr["Message"] = datarets[i].Message
                ;
                dr["tblSynchronizeGUIDs"] = datarets[i].tblSynchronizeGUIDs
                ;
                // The row only becomes part of the table once Rows.Add runs.
                ds.Tables[0].Rows.Add(dr);
            }

            return ds;
        }

        #endregion

        /// <summary>
        /// Same merge rules as the invoice save: GUIDs is required, each other element is optional,
        /// and a failed read keeps the existing value. Only the first match, ordered by Subject, is
        /// updated.
        /// </summary>
        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            IList<Data> items = Manager.GetDatas("GUIDs",xmlNodeRow["GUIDs"].InnerText,"Subject");
            Data data = null;
            if (items == null || items.Count == 0)
                data = new Data();
            else
                data = items[0];

            if (blnSync)
            {
                // A false result skips the update and returns the record as found, or a new empty
                // one that is never saved.
                if (!Contracts.CommonFunctions.CompareSyncDates(data, xmlNodeRow))
                    return data;
            }

            data.GUIDs = xmlNodeRow["GUIDs"].InnerText;
            try
            {
                // Current-culture date parsing; text that fails leaves CreateDateTime as it was.
                data.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            } catch
            {
			}
            try
            {
                data.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            } catch
            {
			}
            try
            {
                data.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
            } catch
            {
			}
            try
            {
                data.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            } catch
            {
			}
            try
            {
                data.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            } catch
            {
			}
            try
            {
                data.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            } catch
            {
			}
            try
            {
                // Needs integer text; anything else is swallowed and the old value stays.
                data.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText);
            } catch
            {
			}
            try
            {
                data.tblSalesRepGUIDsFrom = xmlNodeRow["tblSalesRepGUIDsFrom"].InnerText;
            } catch
            {
			}
            try
            {
                data.tblSalesRepGUIDsTo = xmlNodeRow["tblSalesRepGUIDsTo"].InnerText;
            } catch
            {
			}
            try
            {
                data.tblCustomerGUIDs = xmlNodeRow["tblCustomerGUIDs"].InnerText;
            } catch
            {
			}
            try
            {
                data.Subject = xmlNodeRow["Subject"].InnerText;
            } catch
            {
			}
            try
            {
                // InnerText joins the text of all child nodes, so any markup inside the element is
                // flattened to plain text.
                data.Message = xmlNodeRow["Message"].InnerText;
            } catch
            {
			}
            try
            {
                data.tblSynchronizeGUIDs = xmlNodeRow["tblSynchronizeGUIDs"].InnerText;
            } catch
            {
			}

            // The save result is not checked; the filled object is returned either way.
            Manager.SaveData(data, blnSync);

            return data;
        }

        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }

        /// <summary>
        /// Looks up by numeric id through the repository's single instance.
        /// </summary>
        public static Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }

        /// <summary>
        /// Runs the query and copies its results into a List.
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

        //Save a single item or add a new item to the database
        public static int SaveData(Data item)
        {
            return Repository.SaveData(item);
        }

        /// <summary>
        /// Passes the sync flag through to Database.SaveItem.
        /// </summary>
        public static int SaveData(Data item, bool blnSync)
        {
            return Repository.SaveData(item, blnSync);
        }

        //Ddelete a single item from the database
        public static int DeleteData(Data item)
        {
            return Repository.DeleteData(item);
        }
    }

}
