/*
 * Stores a settings record of integer flags (Invoice1 to Invoice4, Restock, UseGPS) together with
 * an indexed tblSynchronize string, in cust_SynchronizeDB.db3. Repository opens one Database in
 * its static constructor, and the Database makes the table. Manager reads through Repository and
 * builds DataSet rows itself. Its save merges an XML row into the record with the same GUIDs and
 * writes it with no sync date check.
 */
using System;
using System.Collections.Generic;
using SQLite;
using DataControl.Contracts;
using System.Data;
using System.Xml;
using System.IO;

namespace DataControl.Settings.cust_Synchronize
{
    public class Data : DataControl.Contracts.BusinessEntityBase
    {
        public Data()
            : base()
        {
        }

        [Indexed]
        public string tblSynchronize { get; set; }
        public int Invoice1 { get; set; }
        public int Invoice2 { get; set; }
        public int Invoice3 { get; set; }
        public int Invoice4 { get; set; }
        public int Restock { get; set; }
        public int UseGPS { get; set; }

        /// <summary>
        /// Extends basicDS with the seven columns this type adds; GetDS fills them by these names.
        /// </summary>
        public new static DataSet DS
        {

            get
            {
                DataSet myDS = DataControl.Contracts.BusinessEntityBase.basicDS;

                myDS.Tables[0].Columns.Add("tblSynchronize");
                myDS.Tables[0].Columns.Add("Invoice1");
                myDS.Tables[0].Columns.Add("Invoice2");
                myDS.Tables[0].Columns.Add("Invoice3");
                myDS.Tables[0].Columns.Add("Invoice4");
                myDS.Tables[0].Columns.Add("Restock");
                myDS.Tables[0].Columns.Add("UseGPS");
                return myDS;
            }
        }

    }


    public class Database : DataControl.Contracts.Database
    {
        public Database(string path)
            : base(path)
        {
            // The table is created when the database opens, ahead of any query.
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

            if (strField == "")
            {
                datarets = GetDatas();
            }
            else
            {
                datarets = GetDatas(strField, strValue, strOrderBy);
            }

            // The DataSet is built inline: each row gets only id, GUIDs and the seven settings
            // values, so any other columns from basicDS stay unset.
            DataSet dsRet = Data.DS;

            // An empty result gives a table with its columns and no rows; datarets is never null,
            // since GetDatas always returns a new List.
            for (int i = 0; i < datarets.Count; i++)
            {
                DataRow dr = dsRet.Tables[0].NewRow();

                dr["id"] = datarets[i].id;
                dr["GUIDs"] = datarets[i].GUIDs;
                dr["tblSynchronize"] = datarets[i].tblSynchronize;
                dr["Invoice1"] = datarets[i].Invoice1;
                dr["Invoice2"] = datarets[i].Invoice2;
                dr["Invoice3"] = datarets[i].Invoice3;
                dr["Invoice4"] = datarets[i].Invoice4;
                dr["Restock"] = datarets[i].Restock;
                dr["UseGPS"] = datarets[i].UseGPS;

                dsRet.Tables[0].Rows.Add(dr);
            }

            return dsRet;
        }

        /// <summary>
        /// Takes no sync flag: the matched or new record is always overwritten from the row and
        /// saved.
        /// </summary>
        public static Data save(XmlNode xmlNodeRow)
        {
            // GUIDs is read without a try, so a row lacking it throws before anything is changed.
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


            data.GUIDs = xmlNodeRow["GUIDs"].InnerText;

            // Each field is optional and guarded separately; a missing element or an unparsable
            // value leaves that property as it was.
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
                // The value is read from the element named tblSynchronizeGUIDs.
                data.tblSynchronize = xmlNodeRow["tblSynchronizeGUIDs"].InnerText;
            }
            catch { }


            try
            {
                // The flags go through int.Parse: "1" gives 1, while "" or "true" throws
                // FormatException and the flag keeps its previous value.
                data.Invoice1 = int.Parse(xmlNodeRow["Invoice1"].InnerText);
            }
            catch { }

            try
            {
                data.Invoice2 = int.Parse(xmlNodeRow["Invoice2"].InnerText);
            }
            catch { }

            try
            {
                data.Invoice3 = int.Parse(xmlNodeRow["Invoice3"].InnerText);
            }
            catch { }

            try
            {
                data.Invoice4 = int.Parse(xmlNodeRow["Invoice4"].InnerText);
            }
            catch { }

            try
            {
                data.Restock = int.Parse(xmlNodeRow["Restock"].InnerText);
            }
            catch { }

            try
            {
                data.UseGPS = int.Parse(xmlNodeRow["UseGPS"].InnerText);
            }
            catch { }


            // Saved through the single-argument SaveData; the resulting count is ignored and the
            // entity is returned.
            SaveData(data);

            return data;

        }



        /// <summary>
        /// Empty strings select every record.
        /// </summary>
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
            // Copies the query result into a List so GetDS and save can count and index it.
            return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        public static IList<Data> GetDatas()
        {
            return new List<Data>(Repository.GetDatas());
        }

        public static int SaveData(Data item)
        {
            return Repository.SaveData(item);
        }
        public static int DeleteData(Data item)
        {
            return Repository.DeleteData(item);
        }

    }


    /// <summary>
    /// A single instance made by the static constructor offers id lookup, one-field queries, the
    /// full list, save and delete, all forwarded to the shared Database.
    /// </summary>
    public class Repository
    {
        Database db;

        protected static string dbLocation;
        protected static Repository me;

        static Repository()
        {
            me = new Repository();
        }

        protected Repository()
        {
            // create database
            dbLocation = DatabaseFilePath;
            db = new Database(dbLocation);
        }

        public static string DatabaseFilePath
        {
            get
            {
                // The path is recomputed on each read from the personal folder.
                var sqliteFilename = "cust_SynchronizeDB.db3";
                string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                var path = Path.Combine(documentsPath, sqliteFilename);

                return path;
            }
        }

        public static Data GetDatas(int id)
        {
            return me.db.GetItem<Data>(id);
        }

        public static IEnumerable<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return me.db.GetItems<Data>(strField, strValue, strOrderBy);
        }

        public static IEnumerable<Data> GetDatas()
        {
            return me.db.GetItems<Data>();
        }

        public static int SaveData(Data item)
        {
            return me.db.SaveItem<Data>(item);
        }

        public static int DeleteData(Data item)
        {
            return me.db.DeleteItem<Data>(item);
        }

    }

}
