using System;
using System.Data;
using SQLite;
using DataControl.Contracts;


namespace DataControl.Data.ProductInventory
{
	/// <summary>
	/// This is your entity; the object that will end up in your database.
	/// All the properties you want to persist should be defined in this class.
	/// </summary>
	public class Data : BusinessEntityBase {
		
		/// <summary>
		/// Stock-on-hand record for one product. The quantity is held as decimal, so fractional
		/// units are kept.
		/// </summary>
		public Data () 
		{
		}


		[Indexed]
		/// <summary>
		/// Foreign key to Product table
		/// </summary>
		public string tblProductGUIDs { get; set; }

		/// <summary>
		/// Foreign key to Source table (Normally tblPOProductReceiptGUIDs)
		/// </summary>
		public string tblSourceGUIDs { get; set; }
		
		/// <summary>
		/// Unit quantity
		/// </summary>
		public decimal Quantity { get; set; }
		
		/// <summary>
		/// Date entered the product
		/// </summary>
		public DateTime DateEntered { get; set; }
		
		/// <summary>
		/// Foreign key to Measurement table
		/// </summary>
		public string tblMeasurementGUIDs { get; set; }
		

		/// <summary>
		/// Receipt link stored alongside tblSourceGUIDs, which is normally the same receipt.
		/// </summary>
		public string tblPOProductReceiptGUIDs { get; set; }

		public string tblProductLocationGUIDs { get; set; }

		/// <summary>
		/// Flag held as int, for the handheld's processing state.
		/// </summary>
		public int NotProcessedByHH { get; set; }

		public int ChangeMin { get; set; }

		/// <summary>
		/// New schema per call: base columns plus this entity's columns. The names must match the
		/// row keys used in Manager.CreateDS.
		/// </summary>
		public static new DataSet DS
		{
			get
			{
				DataSet ds = BusinessEntityBase.basicDS;
				ds.Tables[0].Columns.Add("tblProductGUIDs");
				ds.Tables[0].Columns.Add("tblSourceGUIDs");
				ds.Tables[0].Columns.Add("Quantity");
				ds.Tables[0].Columns.Add("DateEntered");
				ds.Tables[0].Columns.Add("tblMeasurementGUIDs");
				ds.Tables[0].Columns.Add("tblPOProductReceiptGUIDs");
				ds.Tables[0].Columns.Add("tblProductLocationGUIDs");
				ds.Tables[0].Columns.Add("NotProcessedByHH");
				ds.Tables[0].Columns.Add("ChangeMin");
				return(ds);
			}
		}
	}
}
