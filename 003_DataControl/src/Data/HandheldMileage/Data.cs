/*
 * Defines the mileage record that SQLite-net stores. It adds three integer fields and a GUID link
 * to the shared base columns, and builds the matching DataSet layout.
 */
using SQLite;
using DataControl.Data;
using DataControl.Contracts;
// Custom Namespaces
using System.Data;

namespace DataControl.Data.HandheldMileage
{
	public class Data   : BusinessEntityBase
	{
		#region Initialization
		public Data ()
		{
		}
		#endregion Initialization

		#region Public Properties
		
		public int  Mileage { get; set; }
		public int  MileDif { get; set; }
		public int  OilChange { get; set; }
		public string  tblSynchronizeGUIDs { get; set; }
		
		// expose a DataSet that includes base class members
		public static DataSet DS {
			get {
				// Columns are added without a type, so they default to string and the int values
				// written into them later are held as text.
				DataSet ds = basicDS;
				ds.Tables[0].Columns.Add("Mileage");
				ds.Tables[0].Columns.Add("MileDif");
				ds.Tables[0].Columns.Add("OilChange");
				ds.Tables[0].Columns.Add("tblSynchronizeGUIDs");
				return ds;
			}
		}
		#endregion Public Properties

	}
}
