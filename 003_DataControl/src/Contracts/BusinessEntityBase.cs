/*
 * Defines the base class for stored records: an autoincrement integer key, an indexed GUIDs text,
 * create and change stamps, an Inactive flag and notes. It also supplies a DataSet template whose
 * one table has a column for each of these fields, and derived record classes add their own
 * columns to that template.
 */
using System;
using SQLite;
using System.Data;

namespace DataControl.Contracts
{
    public abstract class BusinessEntityBase : IBusinessEntity
    {
        public BusinessEntityBase(){}

        /// <summary>
        /// sqlite-net uses id as the row key. A value of 0 marks a record that has not been
        /// inserted yet, and Database.SaveItem tests for 0 to choose between insert and update.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int id { get; set; }

        [Indexed]
		public String GUIDs { get; set; }
        public DateTime CreateDateTime{ get; set; }
        public String CreateUser { get; set; }
		public String CreateMachine { get; set; }
        public DateTime ChangeDateTime { get; set; }
        public String ChangeUser { get; set; }
        public String ChangeMachine { get; set; }
        public Int32 Inactive { get; set; }
        public String Notes { get; set; }

        public static DataSet basicDS
        {
            get
            {
                // Each get builds a new DataSet, so a derived DS property can add columns to its
                // own copy without changing anyone else's. Columns added with only a name default
                // to string type.
                DataSet retDS = new DataSet();
                DataTable dt = new DataTable();

                dt.Columns.Add("ID");
                dt.Columns.Add("GUIDs");
                dt.Columns.Add("CreateDateTime");
                dt.Columns.Add("CreateUser");
                dt.Columns.Add("CreateMachine");

                dt.Columns.Add("ChangeDateTime");
                dt.Columns.Add("ChangeUser");
                dt.Columns.Add("ChangeMachine");
                dt.Columns.Add("Inactive");
                dt.Columns.Add("Notes");

                retDS.Tables.Add(dt);

                return retDS;
            }
        }
    }
}
