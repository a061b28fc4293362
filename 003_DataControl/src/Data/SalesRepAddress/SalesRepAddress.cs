/*
 * Handles address records (Name, Address1, Address2, City, State, Zip) keyed to a tblSalesRepGUIDs
 * value, stored through the shared entity base. Database makes the Data table when it is opened.
 * Manager calls the static Repository for reads and writes and copies the results into lists and
 * DataSet rows. It also merges XML rows into records matched by GUIDs, with an optional sync date
 * check before overwriting.
 */
using System;
using System.Collections.Generic;
using SQLite;
using DataControl.Contracts;
using System.Data;
using System.Xml;

namespace DataControl.Data.SalesRepAddress
{
    public class Data:DataControl.Contracts.BusinessEntityBase
    {
        public Data()
            : base()
        {
        }

        /// <summary>
        /// Only this column gets an index; the address fields are stored without one.
        /// </summary>
        [Indexed]
        public string tblSalesRepGUIDs { get; set; }
        public string Name { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }

        /// <summary>
        /// Adds this type's seven columns to basicDS; CreateDS writes into each of them by name, so
        /// a name changed here must change there too.
        /// </summary>
        public new static DataSet DS
        {

            get
            {
                DataSet myDS = DataControl.Contracts.BusinessEntityBase.basicDS;
                myDS.Tables[0].Columns.Add("tblSalesRepGUIDs");
                myDS.Tables[0].Columns.Add("Name");
                myDS.Tables[0].Columns.Add("Address1");
                myDS.Tables[0].Columns.Add("Address2");
                myDS.Tables[0].Columns.Add("City");
                myDS.Tables[0].Columns.Add("State");
                myDS.Tables[0].Columns.Add("Zip");
                return myDS;
            }
        }

    }

    public class Database : DataControl.Contracts.Database
    {
        public Database(string path)
            : base(path)
        {
            // Making the table in the constructor lets the first query run against a table that
            // already exists.
            CreateTable<Data>();
        }
    }

    public static class Manager
    {
        static Manager()
        {
        }

        public static DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> datarets = null;

            // No field name means every record, and then strValue and strOrderBy play no part.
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
        /// <summary>
        /// Takes the records the database returns for the change window, then reuses CreateDS so
        /// both methods return the same columns.
        /// </summary>
        public static DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> datarets = null;

            datarets = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(datarets);
        }

        private static DataSet CreateDS(IList<Data> datarets)
        {
            DataSet dsRet = Data.DS;

            // Copies the base and address fields of each record into a new row; rows are added in
            // list order, and an empty list leaves the table without rows.
            for (int i = 0; i < datarets.Count; i++)
            {
                DataRow dr = dsRet.Tables[0].NewRow();

                dr["id"] = datarets[i].id;
                dr["GUIDs"] = datarets[i].GUIDs;
                dr["CreateDateTime"] = datarets[i].CreateDateTime;
                dr["CreateUser"] = datarets[i].CreateUser;
                dr["CreateMachine"] = datarets[i].CreateMachine;
                dr["ChangeDateTime"] = datarets[i].ChangeDateTime;
                dr["ChangeUser"] = datarets[i].ChangeUser;
                dr["ChangeMachine"] = datarets[i].ChangeMachine;
                dr["Inactive"] = datarets[i].Inactive;
                dr["tblSalesRepGUIDs"] = datarets[i].tblSalesRepGUIDs;
                dr["Name"] = datarets[i].Name;
                dr["Address1"] = datarets[i].Address1;
                dr["Address2"] = datarets[i].Address2;
                dr["City"] = datarets[i].City;
                dr["State"] = datarets[i].State;
                dr["Zip"] = datarets[i].Zip;

                dsRet.Tables[0].Rows.Add(dr);
            }

            return dsRet;
        }

        public static Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            // The GUIDs element is required: it is read outside any try, and its text picks the
            // record to update, or a new Data when nothing matches.
            IList<Data> datarets = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            Data data = null;

            if (datarets == null || datarets.Count == 0)
            {
                data = new Data();
            }
            else
            {
                data = datarets[0];
            }

            // When syncing, CompareSyncDates can refuse the incoming row, and the method then
            // returns the existing or new record unsaved.
            if (blnSync)
            {
                if (!CommonFunctions.CompareSyncDates(data, xmlNodeRow))
                {
                    return data;
                }
            }


            data.GUIDs = xmlNodeRow["GUIDs"].InnerText;

            // Each property has its own try, so a missing element leaves just that property
            // untouched. A row holding only GUIDs, Name and City updates those three and keeps the
            // other address fields.
            try
            {
                data.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            }
            catch { }

            try
            {
                data.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            }
            catch { }

            try
            {
                data.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
            }
            catch { }

            try
            {
                data.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            }
            catch { }

            try
            {
                data.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            }
            catch { }


            try
            {
                data.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            }
            catch { }

            try
            {
                data.Inactive = int.Parse(xmlNodeRow["Inactive"].InnerText);
            }
            catch { }

            try
            {
                data.tblSalesRepGUIDs = xmlNodeRow["tblSalesRepGUIDs"].InnerText;
            }
            catch { }

            try
            {
                data.Name = xmlNodeRow["Name"].InnerText;
            }
            catch { }

            try
            {
                data.Address1 = xmlNodeRow["Address1"].InnerText;
            }
            catch { }

            try
            {
                data.Address2 = xmlNodeRow["Address2"].InnerText;
            }
            catch { }

            try
            {
                data.City = xmlNodeRow["City"].InnerText;
            }
            catch { }


            try
            {
                data.State = xmlNodeRow["State"].InnerText;
            }
            catch { }

            try
            {
                data.Zip = xmlNodeRow["Zip"].InnerText;
            }
            catch { }
            // Writes the merged record with the sync flag; the returned count is not used.
            SaveData(data, blnSync);

            return data;

        }

        public static DataSet GetDS()
        {
            return GetDS("", "", "");
        }

        /// <summary>
        /// Looks a record up by its integer id rather than by GUIDs.
        /// </summary>
        public static Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }

        public static IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            // The List copy gives CreateDS and save a counted, indexable collection that is never
            // null.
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
