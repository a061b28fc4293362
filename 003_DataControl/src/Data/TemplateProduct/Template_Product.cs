using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Xml;

namespace DataControl.Data.TemplateProduct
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
    /// Template_Product
    /// </summary>
    public class Data : DataControl.Contracts.BusinessEntityBase
    {
        // define constructor for Data
        public Data()
        {
            // default declaration for Template_Product 
        }

        #region " Properties "

        /// <summary>
        /// tblTemplate identifier (tblTemplate.GUIDs)
        /// </summary>
        [SQLite.Indexed()]
        public System.String tblTemplateGUIDs
        {
            get;
            set;
        }


        /// <summary>
        /// tblProduct identifier (tblProduct.GUIDs)
        /// </summary>
        public System.String tblProductGUIDs
        {
            get;
            set;
        }


        /// <summary>
        /// Product quantity
        /// </summary>
        public System.Decimal Quantity
        {
            get;
            set;
        }


        /// <summary>
        /// Product price
        /// </summary>
        public System.Decimal Price
        {
            get;
            set;
        }


        /// <summary>
        /// Display order
        /// </summary>
        public System.Int32 DisplayOrder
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
                // Inactive); only the template-product columns are added here.
                DataSet ds = basicDS;

                // define table columns
                ds.Tables[0].Columns.Add("tblTemplateGUIDs");
                ds.Tables[0].Columns.Add("tblProductGUIDs");
                // Quantity and Price are added without a type, so the DataRow stores whatever the
                // assigned decimal values are.
                ds.Tables[0].Columns.Add("Quantity");
                ds.Tables[0].Columns.Add("Price");
                ds.Tables[0].Columns.Add("DisplayOrder");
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
        /// Opening the file and creating the table happen once per process, through the static
        /// constructor of Repository.
        /// </summary>
        public Database(string path) : base(path)
        {
            // create empty data tables
            CreateTable<Data>();
        }
    }

    /*************************************************************************
     * 
     * class: Manager (Template_Product)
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

            // CreateDS fills a fresh copy of Data.DS, so callers never share rows.
            return CreateDS(rs);
        }

        /// <summary>
        /// returns dataset of records that were updated between
        /// specified start and end datetimes
        /// </summary>
        static public DataSet GetDSBetween(DateTime p_dtStart, DateTime p_dtMax)
        {
            IList<Data> rs = null;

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
                dr["tblTemplateGUIDs"] = datarets[itemcount].tblTemplateGUIDs;
                dr["tblProductGUIDs"] = datarets[itemcount].tblProductGUIDs;
                dr["Quantity"] = datarets[itemcount].Quantity;
                dr["Price"] = datarets[itemcount].Price;
                dr["DisplayOrder"] = datarets[itemcount].DisplayOrder;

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
            IList<Data> rs = GetDatas("GUIDs", xmlNodeRow["GUIDs"].InnerText, "");

            // instantiate
            Data objdata = null;

            // Either get correct data item or create a new one, if we cannot find it.
            if (rs == null || rs.Count == 0)
            {
                // A GUID with no local match creates a new record, which SaveData then inserts.
                objdata = new Data();

            }

            else
            {
                // With an empty order-by, the order of matches is left to the query, so a
                // duplicate GUID could update any one of its rows.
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

            // Each field is parsed in its own try block, so a missing element or a bad value keeps
            // the old value of that field only.
            try
            {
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
                objdata.Inactive = Int32.Parse(xmlNodeRow["Inactive"].InnerText);
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.tblTemplateGUIDs = xmlNodeRow["tblTemplateGUIDs"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.tblProductGUIDs = xmlNodeRow["tblProductGUIDs"].InnerText;
            }

            catch
            {
                //nop
            }

            try
            {
                // Quantity is read with a period as the decimal separator, so "1.5" is 1.5 on
                // every device.
                objdata.Quantity = Decimal.Parse(xmlNodeRow["Quantity"].InnerText, CultureInfo.InvariantCulture);
            }

            catch
            {
                //nop
            }

            try
            {
                objdata.Price = Decimal.Parse(xmlNodeRow["Price"].InnerText, CultureInfo.InvariantCulture);
            }

            catch
            {
                //nop
            }

            try
            {
                // A missing or non-integer DisplayOrder keeps the old value, which is 0 for a new
                // record.
                objdata.DisplayOrder = Int32.Parse(xmlNodeRow["DisplayOrder"].InnerText);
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
            me = new Repository();

        }

        // SQLLite database on disk here
        protected Repository()
        {
            dbLocation = DatabaseFilePath;

            // instantiate database object
            db = new Database(dbLocation);
        }


        // Define the database file location on disk
        public static string DatabaseFilePath
        {
            get
            {
                // A separate file is used for this table, so template products cannot be joined
                // with other tables in SQL.
                var sqliteFilename = "TemplateProductDB.db3";

                // Just use whatever directory SpecialFolder.Personal returns
                string libraryPath = System.Environment.GetFolderPath (Environment.SpecialFolder.Personal);

                // SpecialFolder.Personal is the app's private files directory on Android.
                var path = System.IO.Path.Combine(libraryPath, sqliteFilename);

                return path;
            }
        }


        // Fetch a particular record
        static public Data GetDatas(int id)
        {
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
