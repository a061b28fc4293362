/*
 * Defines a message row with sender and recipient rep GUIDs, a customer GUID, subject, text and a
 * synchronize GUID. A Database subclass creates the message table when it is constructed, and DS
 * gives the matching DataSet schema.
 */
using System.Data;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.Messages
{
    public class Data : BusinessEntityBase
    {
        public Data()
        {
        }

        [Indexed]
        public string tblSalesRepGUIDsFrom
        {
            get;
            set;
        }
                
        public string tblSalesRepGUIDsTo
        {
            get;
            set;
        }

        public string tblCustomerGUIDs
        {
            get;
            set;
        }

        public string Subject
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public string tblSynchronizeGUIDs
        {
            get;
            set;
        }

        /// <summary>
        /// Adds the six message columns, all typed string, to the first table of the base set. Any
        /// code that fills rows must use these names.
        /// </summary>
        public new static DataSet DS
        {
            get
            {
                DataSet ds = BusinessEntityBase.basicDS;
                ds.Tables[0].Columns.Add("tblSalesRepGUIDsFrom");
                ds.Tables[0].Columns.Add("tblSalesRepGUIDsTo");
                ds.Tables[0].Columns.Add("tblCustomerGUIDs");
                ds.Tables[0].Columns.Add("Subject");
                ds.Tables[0].Columns.Add("Message");
                ds.Tables[0].Columns.Add("tblSynchronizeGUIDs");
                return ds;
            }
        }
    }
    
    public class Database : DataControl.Contracts.Database
    {
        public Database(string path) 
            : base(path)
        {
            CreateTable<DataControl.Data.Messages.Data>();
        }
    }
}
