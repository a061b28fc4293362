using System.Data;
using SQLite;
using DataControl.Contracts;


namespace DataControl.Data.ProductLocation
{
	/// <summary>
	/// This is your entity; the object that will end up in your database.
	/// All the properties you want to persist should be defined in this class.
	/// </summary>
	public class Data : BusinessEntityBase
	{
		/// <summary>
		/// Per-location settings for a product: minimums, truck quantity and tax type.
		/// </summary>
		public Data () 
		{

		}

		[Indexed]		
		public string tblProductGUIDs { get; set; }

		public string tblSynchronizeGUIDs { get; set; }

		public decimal Minimum { get; set; }
		public decimal QtyInTruck { get; set; }

		public string tblMeasurementGUIDs { get; set; }

		public int TaxType { get; set; }

		public decimal MininumQty { get; set; }

		/// <summary>
		/// New schema per call: base columns plus this entity's columns. Names must match CreateDS.
		/// </summary>
		public static new DataSet DS
		{
			get
			{
				DataSet ds = BusinessEntityBase.basicDS;
				ds.Tables[0].Columns.Add("tblProductGUIDs");
				ds.Tables[0].Columns.Add("tblSynchronizeGUIDs");
				ds.Tables[0].Columns.Add("Minimum");
				ds.Tables[0].Columns.Add("QtyInTruck");
				ds.Tables[0].Columns.Add("tblMeasurementGUIDs");
				ds.Tables[0].Columns.Add("TaxType");
				ds.Tables[0].Columns.Add("MininumQty");
				return(ds);
			}
		}
	}
}
