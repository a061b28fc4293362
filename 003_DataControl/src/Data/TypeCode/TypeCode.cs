using System;
using System.Data;

namespace DataControl.Data.TypeCode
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
    /// TypeCode
    /// </summary>
    public class Data : DataControl.Contracts.BusinessEntityBase
    {
        // define constructor for Data
        public Data()
        {
            // default declaration for TypeCode 
        }

        #region " Properties "

        /// <summary>
        /// Type Code
        /// </summary>
        [SQLite.Indexed()]
        public System.String Code
        {
            get;
            set;
        }


        /// <summary>
        /// Description
        /// </summary>
        public System.String Description
        {
            get;
            set;
        }


        /// <summary>
        /// Does this code require advance payment?
        /// </summary>
        public System.Int32 PaymentRequred
        {
            // Stored as an integer flag rather than a bool, so rows read back from SQLite hold a
            // whole number.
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
                // basicDS supplies the shared columns; the three type-code columns are added after
                // them.
                DataSet ds = basicDS;

                // define table columns
                ds.Tables[0].Columns.Add("Code");
                ds.Tables[0].Columns.Add("Description");
                ds.Tables[0].Columns.Add("PaymentRequred");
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
        /// Only the table is declared for type codes; the same base class opens the file, and no
        /// manager or repository is defined in this file.
        /// </summary>
        public Database(string path) : base(path)
        {
            // create empty data tables
            CreateTable<Data>();
        }
    }
}
