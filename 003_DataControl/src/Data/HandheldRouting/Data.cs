/*
 * Describes one handheld routing record: both the row stored through the SQLite-backed Database
 * and the shape of the DataSet that Manager.CreateDS fills. The properties add routing fields to
 * those inherited from BusinessEntityBase. DS adds a matching column for each of them to the first
 * table of the DataSet from basicDS.
 */
using System;
using System.Data;
using DataControl.Contracts;
using SQLite;

namespace DataControl.Data.HandheldRouting
{
    public class Data : BusinessEntityBase
    {
        public Data()
        {
        }

        public int Sequence { get; set; }
        public string tblCustomerGUIDs { get; set; }
        public string tblSynchronizeGUIDs { get; set; }
        public string tblDepartmentGUIDs { get; set; }
        /// <summary>
        /// Manager.save and DeleteData compare this with today's date to decide whether to call
        /// TodaysApptChanged.
        /// </summary>
        public DateTime NextServiceDate { get; set; }
        public string tblServiceGUIDs { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public string tblMessageReasonGUIDs { get; set; }
        public string FieldNotes { get; set; }
        public int Completed { get; set; }
        public DateTime ActualStartDateTime { get; set; }
        public DateTime ActualCompletedDateTime { get; set; }
        public DateTime TravelStartedDateTime { get; set; }
        public string AppointmentNum { get; set; }
        public int CompanyType { get; set; }
        public string Owner { get; set; }
        public string tblCustomerShipToGUIDs { get; set; }
        public string tblHandheldRoutingOrigGUIDs { get; set; }
        public string tblInvoiceGUIDs { get; set; }

        /// <summary>
        /// Each get starts from basicDS and appends one column per routing property, named exactly
        /// as Manager.CreateDS writes them. Renaming a column here without renaming it there makes
        /// CreateDS throw on the missing column. Add with only a name creates string columns, so
        /// the dates and numbers CreateDS stores are converted to text. The column order differs
        /// from the property order, which matters only to code that reads columns by position.
        /// </summary>
        public static DataSet DS
        {
            get
            {
                DataSet ds = BusinessEntityBase.basicDS;
                ds.Tables[0].Columns.Add("Sequence");
                ds.Tables[0].Columns.Add("tblCustomerGUIDs");
                ds.Tables[0].Columns.Add("tblSynchronizeGUIDs");
                ds.Tables[0].Columns.Add("tblDepartmentGUIDs");
                ds.Tables[0].Columns.Add("NextServiceDate");
                ds.Tables[0].Columns.Add("tblServiceGUIDs");
                ds.Tables[0].Columns.Add("Subject");
                ds.Tables[0].Columns.Add("Description");
                ds.Tables[0].Columns.Add("StartDateTime");
                ds.Tables[0].Columns.Add("EndDateTime");
                ds.Tables[0].Columns.Add("CompanyType");
                ds.Tables[0].Columns.Add("Owner");
                ds.Tables[0].Columns.Add("tblCustomerShipToGUIDs");
                ds.Tables[0].Columns.Add("Completed");
                ds.Tables[0].Columns.Add("ActualStartDateTime");
                ds.Tables[0].Columns.Add("ActualCompletedDateTime");
                ds.Tables[0].Columns.Add("TravelStartedDateTime");
                ds.Tables[0].Columns.Add("AppointmentNum");
                ds.Tables[0].Columns.Add("tblMessageReasonGUIDs");
                ds.Tables[0].Columns.Add("FieldNotes");
                ds.Tables[0].Columns.Add("tblHandheldRoutingOrigGUIDs");
                ds.Tables[0].Columns.Add("tblInvoiceGUIDs");
                return ds;
            }
        }
    }
}
