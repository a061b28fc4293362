/*
 * Describes a labor wizard rule row: an indexed name, integer settings, and GUID strings that
 * point at product records. DS builds the DataSet table that mirrors these fields plus the base
 * columns.
 */
using SQLite;
using DataControl.Data;
using DataControl.Contracts;
// Custom Namespaces
using DataControl.Data.LaborWizardRules;
using System.Data;

namespace DataControl.Data.LaborWizardRules
{
	public class Data   : BusinessEntityBase
	{
		#region Initialization
		public Data ()
		{
		}
		#endregion Initialization

		#region Public Properties
		
		/// <summary>
		/// SQLite-net creates an index on Name for lookups by rule name.
		/// </summary>
		[Indexed()]
		public string  Name { get; set; }
		public string  tblProductGUIDsBaseRate { get; set; }
		public int  MinimumTimeInMinutes { get; set; }
		public string  tblProductGUIDsPerMin { get; set; }
		public int  BillTravelTime { get; set; }
		public int  Round1015 { get; set; }
		public int  TripCharges { get; set; }
		public string  tblProductGUIDsTripCharge { get; set; }
		
		// expose a DataSet that includes base class members
		public static DataSet DS {
			get {
				// Columns are untyped strings and must match the keys used when rows are filled.
				DataSet ds = basicDS;
				ds.Tables[0].Columns.Add("Name");
				ds.Tables[0].Columns.Add("tblProductGUIDsBaseRate");
				ds.Tables[0].Columns.Add("MinimumTimeInMinutes");
				ds.Tables[0].Columns.Add("tblProductGUIDsPerMin");
				ds.Tables[0].Columns.Add("BillTravelTime");
				ds.Tables[0].Columns.Add("Round1015");
				ds.Tables[0].Columns.Add("TripCharges");
				ds.Tables[0].Columns.Add("tblProductGUIDsTripCharge");
				return ds;
			}
		}
		#endregion Public Properties

	}
}
