using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Xml;

namespace DataControl.Data.TimeClock
{
    /*************************************************************************
     * 
     * class: Data
     *
     * Summary: This is the record that is saved to the database.
     *
     * Note: This code is read only because it is programmatically generated.
     *
     *************************************************************************/
    /// <summary>
    /// TimeClock
    /// </summary>
    public class Data : DataControl.Contracts.BusinessEntityBase
    {
        // define constructor for Data
        public Data()
        {
            // default declaration for TimeClock 
        }

        #region " Properties "

        /// <summary>
        /// tblSynchronize identifier (tblSynchronize.GUIDs)
        /// </summary>
        [SQLite.Indexed()]
        public System.String tblSynchronizeGUIDs
        {
            get;
            set;
        }


        /// <summary>
        /// tblCustomer identifier (tblCustomer.GUIDs)
        /// </summary>
        public System.String tblCustomerGUIDs
        {
            get;
            set;
        }


        /// <summary>
        /// Clock start time
        /// </summary>
        public System.DateTime StartClock
        {
            get;
            set;
        }


        /// <summary>
        /// Clock stop time
        /// </summary>
        public System.DateTime StopClock
        {
            get;
            set;
        }


        /// <summary>
        /// tblInvoice identifier (tblInvoice.GUIDs)
        /// </summary>
        public System.String tblInvoiceGUIDs
        {
            get;
            set;
        }


        /// <summary>
        /// tblHandheldRouting identifier (tblHandheldRouting.GUIDs)
        /// </summary>
        public System.String tblHandheldRoutingGUIDs
        {
            get;
            set;
        }


        #endregion


        #region "dataset"

        /// <summary>
        /// returns a dataset instance of the structure mirroring this object
        /// </summary>
        new public static DataSet DS
        {
            get
            {
                // basicDS supplies the shared columns (id, GUIDs, the create and change stamps,
                // Inactive and Notes); only the columns specific to this record are added here.
                DataSet ds = basicDS;

                // define table columns
                ds.Tables[0].Columns.Add("tblSynchronizeGUIDs");
                // Column names must match the keys used in Manager.GetDS and CreateDS exactly, or
                // assigning a row value throws for an unknown column.
                ds.Tables[0].Columns.Add("tblCustomerGUIDs");
                // Columns are added without a type, so StartClock and StopClock hold whatever the
                // DataRow stores for the assigned DateTime values.
                ds.Tables[0].Columns.Add("StartClock");
                ds.Tables[0].Columns.Add("StopClock");
                ds.Tables[0].Columns.Add("tblInvoiceGUIDs");
                ds.Tables[0].Columns.Add("tblHandheldRoutingGUIDs");
                return ds;
            }
        }

        #endregion

    }



    /*************************************************************************
     * 
     * class: Database
     *
     * Summary: This object opens the SQLite database or creates it if it
     *		does not exist. In addition, it detects schema changes and
     *		automatically adds those changes, if any.
     *
     * Note: This code is read only because it is programmatically generated.
     *
     *************************************************************************/
    public class Database : DataControl.Contracts.Database
    {
        /// <summary>
        /// Opening the file and creating the table happen once per process, because the only
        /// instance is built by the static constructor of Repository.
        /// </summary>
        public Database(string path) : base(path)
        {
            // create empty data tables
            CreateTable<Data>();
        }
    }

    /*************************************************************************
     * 
     * class: Manager (TimeClock)
     *
     * Summary: This object defines methods that call specific data methods
     *		in the Repository class.
     *
     * Note: This code is read only because it is programmatically generated.
     *
     *************************************************************************/
    static public class Manager
    {
        /// <summary>
        /// returns a dataset filled with records from the database
        /// </summary>
        static public DataSet GetDS(string strField, string strValue, string strOrderBy)
        {
            IList<Data> rs = null;

            // Only an empty field name means "all records"; a null field name falls through to the
            // filtered query.
            if (strField == "")
            {
                rs = GetDatas();
            }
            else
            {
                rs = GetDatas(strField, strValue, strOrderBy);
            }

            // Each read of Data.DS builds a fresh DataSet, so rows added here never reach another
            // caller's dataset.
            DataSet ds = Data.DS;

            // This loop repeats the body of CreateDS and must be kept in step with it when a
            // column is added or removed.
            for (int itemcount = 0; itemcount < rs.Count; itemcount++)
            {
                DataRow dr = ds.Tables[0].NewRow();

                dr["id"] = rs[itemcount].id;
                dr["GUIDs"] = rs[itemcount].GUIDs;
                dr["CreateDateTime"] = rs[itemcount].CreateDateTime;
                dr["CreateUser"] = rs[itemcount].CreateUser;
                dr["CreateMachine"] = rs[itemcount].CreateMachine;
                dr["ChangeDateTime"] = rs[itemcount].ChangeDateTime;
                dr["ChangeUser"] = rs[itemcount].ChangeUser;
                dr["ChangeMachine"] = rs[itemcount].ChangeMachine;
                dr["Inactive"] = rs[itemcount].Inactive;
                dr["tblSynchronizeGUIDs"] = rs[itemcount].tblSynchronizeGUIDs;
                dr["tblCustomerGUIDs"] = rs[itemcount].tblCustomerGUIDs;
                dr["StartClock"] = rs[itemcount].StartClock;
                dr["StopClock"] = rs[itemcount].StopClock;
                // Notes is written here even though it is not declared in this class, so the
                // column and the property both come from the shared base.
                dr["Notes"] = rs[itemcount].Notes;
                dr["tblInvoiceGUIDs"] = rs[itemcount].tblInvoiceGUIDs;
                dr["tblHandheldRoutingGUIDs"] = rs[itemcount].tblHandheldRoutingGUIDs;

                ds.Tables[0].Rows.Add(dr);
            }

            return ds;
        }

        /// <summary>
        /// returns dataset of records that were updated between
        /// specified start and end datetimes
        /// </summary>
        static public DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> rs = null;

            // No check is made that the start comes before the end; a reversed range is passed
            // through as given.
            rs = GetDatasChanged(p_dtStart, p_dtMax);

            return CreateDS(rs);
        }

        // Create a dataset 
        static private DataSet CreateDS(IList<Data> datarets)
        {
            DataSet ds = Data.DS;

            for (int itemcount = 0; itemcount < datarets.Count; itemcount++)
            {
                DataRow dr = ds.Tables[0].NewRow();

                // Every column filled here must exist in Data.DS, or the indexer throws for that
                // row.
                dr["id"] = datarets[itemcount].id;
                dr["GUIDs"] = datarets[itemcount].GUIDs;
                dr["CreateDateTime"] = datarets[itemcount].CreateDateTime;
                dr["CreateUser"] = datarets[itemcount].CreateUser;
                dr["CreateMachine"] = datarets[itemcount].CreateMachine;
                dr["ChangeDateTime"] = datarets[itemcount].ChangeDateTime;
                dr["ChangeUser"] = datarets[itemcount].ChangeUser;
                dr["ChangeMachine"] = datarets[itemcount].ChangeMachine;
                dr["Inactive"] = datarets[itemcount].Inactive;
                dr["tblSynchronizeGUIDs"] = datarets[itemcount].tblSynchronizeGUIDs;
                dr["tblCustomerGUIDs"] = datarets[itemcount].tblCustomerGUIDs;
                dr["StartClock"] = datarets[itemcount].StartClock;
                dr["StopClock"] = datarets[itemcount].StopClock;
                dr["Notes"] = datarets[itemcount].Notes;
                dr["tblInvoiceGUIDs"] = datarets[itemcount].tblInvoiceGUIDs;
                dr["tblHandheldRoutingGUIDs"] = datarets[itemcount].tblHandheldRoutingGUIDs;

                ds.Tables[0].Rows.Add(dr);
            }

            return ds;
        }

        /// <summary>
        /// Save the xmlnode row to sqlite
        /// </summary>
        /// <param name="xmlNodeRow">the xml node representing a row of data</param>
        /// <param name="blnSync"></param>
        /// <returns>Data object</returns>
        static public Data save(XmlNode xmlNodeRow, bool blnSync)
        {
            // fetch data
            IList<Data> rs = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "StartClock");

            // instantiate
            Data objdata = null;

            // Either get correct data item or create a new one, if we cannot find it.
            if (rs == null || rs.Count == 0)
            {
                // A GUID with no local match creates a new record, which is then filled from the
                // XML and inserted by SaveData.
                objdata = new Data();

            }

            else
            {
                // GUIDs are expected to be unique; if several rows match, only the first one in
                // StartClock order is updated.
                objdata = rs[0];
            }


            // test if we're actually allowed to update data and that we need to
            if (blnSync)
            {
                // During sync, a row that CompareSyncDates rejects leaves the local record
                // untouched and returns it without saving.
                if (!DataControl.Contracts.CommonFunctions.CompareSyncDates(objdata, xmlNodeRow))
                {
                    return objdata;
                }
            }


            // update row with data from dataset row
            objdata.GUIDs = xmlNodeRow["GUIDs"].InnerText;

            // Each field is parsed in its own try block, so a missing element (null InnerText
            // access) or a bad value keeps the old value of that field only, and the other fields
            // are still copied.
            try
            {
                // DateTime.Parse follows the current culture, so the same XML text can give a
                // different date on a device set to another locale.
                objdata.CreateDateTime = DateTime.Parse(xmlNodeRow["CreateDateTime"].InnerText);
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.CreateUser = xmlNodeRow["CreateUser"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.CreateMachine = xmlNodeRow["CreateMachine"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.ChangeDateTime = DateTime.Parse(xmlNodeRow["ChangeDateTime"].InnerText);
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.ChangeUser = xmlNodeRow["ChangeUser"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.ChangeMachine = xmlNodeRow["ChangeMachine"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                // Inactive must be an integer string such as "0" or "1"; text like "true" fails to
                // parse and the previous value stays.
                objdata.Inactive = Int32.Parse(xmlNodeRow["Inactive"].InnerText);
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.tblSynchronizeGUIDs = xmlNodeRow["tblSynchronizeGUIDs"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.tblCustomerGUIDs = xmlNodeRow["tblCustomerGUIDs"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.StartClock = DateTime.Parse(xmlNodeRow["StartClock"].InnerText);
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.StopClock = DateTime.Parse(xmlNodeRow["StopClock"].InnerText);
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.Notes = xmlNodeRow["Notes"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.tblInvoiceGUIDs = xmlNodeRow["tblInvoiceGUIDs"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.tblHandheldRoutingGUIDs = xmlNodeRow["tblHandheldRoutingGUIDs"].InnerText;
            }

            catch
            {
                //nop
            }


            // blnSync is passed on so the database layer can save sync rows differently from local
            // edits.
            SaveData(objdata, blnSync);

            return objdata;
        }

        // Fetch all data and return the dataset
        static public DataSet GetDS()
        {
            // The empty field name selects the unfiltered branch of GetDS.
            return GetDS("", "", "");
        }

        // Fetch a particular record
        static public Data GetDatas(int id)
        {
            return Repository.GetDatas(id);
        }

        // Fetch selected records
        static public IList<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            // Results are copied into a List so callers get a Count and an index, and the query
            // runs in full before returning.
            return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        // Fetch selected records
        static public IList<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return new List<Data>(Repository.GetDatas(strField, strValue, strOrderBy));
        }

        // Fetch all records
        static public IList<Data> GetDatas()
        {
            return new List<Data>(Repository.GetDatas());
        }

        // Fetch records updated in the date range.
        static public IList<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return new List<Data>(Repository.GetDatasChanged(p_dtStart, p_dtMax));
        }

        // Save selected record
        static public int SaveData(Data item)
        {
            return Repository.SaveData(item);
        }

        // Save selected record
        static public int SaveData(Data item, bool blnSync)
        {
            return Repository.SaveData(item, blnSync);
        }

        // Delete selected record
        static public int DeleteData(Data item)
        {
            return Repository.DeleteData(item);
        }
    }

    /*************************************************************************
     * 
     * class: Repository
     *
     * Summary: This class filters the method that are called in the
     *		manager class into calls in the database class. Depending
     *		on the data selected, the database class could be easily
     *		changed to a SQL Server or some other data store.
     *
     * Note: This code is read only because it is programmatically generated.
     *
     *************************************************************************/
    public class Repository
    {
        Database db;

        protected static String dbLocation;
        protected static Repository me;

        // Constructor for Repository which creates a new datababe instance
        static Repository()
        {
            // The static constructor runs on the first use of any Repository member, which opens
            // or creates the database file at that moment.
            me = new Repository();

        }

        // SQLLite database on disk here
        protected Repository()
        {
            // dbLocation is static and is set again by each new instance.
            dbLocation = DatabaseFilePath;

            // instantiate database object
            db = new Database(dbLocation);
        }


        // Define the database file location on disk
        public static string DatabaseFilePath
        {
            get
            {
                // Each record type has its own file, so the tables are in separate databases and
                // cannot be joined in one query.
                var sqliteFilename = "TimeClockDB.db3";

                // Just use whatever directory SpecialFolder.Personal returns
                string libraryPath = System.Environment.GetFolderPath (Environment.SpecialFolder.Personal);

                // SpecialFolder.Personal is the app's private files directory on Android, so the
                // data is removed when the app is uninstalled.
                var path = System.IO.Path.Combine(libraryPath, sqliteFilename);

                return path;
            }
        }


        // Fetch a particular record
        static public Data GetDatas(int id)
        {
            // Looks up the record by its local integer id, which is not the GUID used when
            // syncing.
            return me.db.GetItem<Data>(id);
        }

        // Fetch selected records
        static public IEnumerable<Data> GetDatas(string strField, string strValue, string strOrderBy)
        {
            return me.db.GetItems<Data>(strField, strValue, strOrderBy);
        }

        // Fetch selected records
        static public IEnumerable<Data> GetDatas(string[] strField, string[] strValue, string strOrderBy)
        {
            return me.db.GetItems<Data>(strField, strValue, strOrderBy);
        }

        // Fetch all records
        static public IEnumerable<Data> GetDatas()
        {
            return me.db.GetItems<Data>();
        }

        // Fetch records changed within the date range
        static public IEnumerable<Data> GetDatasChanged(DateTime p_dtStart, DateTime p_dtMax)
        {
            return me.db.GetItemsChanged<Data>(p_dtStart, p_dtMax);
        }

        // Save selected record
        static public int SaveData(Data item)
        {
            return me.db.SaveItem(item);
        }

        // Save selected record
        static public int SaveData(Data item, bool blnSync)
        {
            return me.db.SaveItem(item, blnSync);
        }

        // Delete selected record
        static public int DeleteData(Data item)
        {
            return me.db.DeleteItem(item);
        }
    }
}
