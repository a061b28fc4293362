/*
 * Entity linking a tblInvoiceCabinetGUIDs value to a tblProductGUIDs value with Quantity, Price, a
 * PricingType and flags, plus the DataSet layout its Manager fills.
 */
using SQLite;
using System.Data;

using DataControl.Contracts;

namespace DataControl.Data.InvoiceCabinetProduct
{
	public class Data : BusinessEntityBase
	{
		public Data()
		{
		}
		
		#region Fields
		[Indexed] 		public string tblInvoiceCabinetGUIDs {set; get; }
		public string tblProductGUIDs {set; get; }
		public decimal Quantity {set; get; }
		public decimal Price {set; get; }
		public string Taxable {set; get; }
		public PricingType ManualPrice {set; get; }
		public string CheckSpecifications {set; get; }
		public int WizardCalculated {set; get; }
		
		#endregion
		
		
		/// <summary>
		/// Stored and exchanged as the integer value, so these numbers must stay fixed;
		/// ManualChange is the only negative one, at -1.
		/// </summary>
		public enum PricingType
		{
			ManualChange = -1,
			Defaults = 0,
			TemplateDiscount = 1,
			VolumeDiscount = 2,
			SpecificCustomerPrice = 3,
			WarrantyPrice = 4,
			NotSetYet = 5,
			TemplateDefault = 6,
			ColorCombo = 7,
			DefaultApplyColorCombo = 8
		}

		/// <summary>
		/// Adds eight columns to the base layout; the names must match the keys Manager.CreateDS
		/// writes.
		/// </summary>
		public static DataSet DS 
		{
     		get 
     		{
				DataSet ds = basicDS;
				ds.Tables[0].Columns.Add("tblInvoiceCabinetGUIDs");
				ds.Tables[0].Columns.Add("tblProductGUIDs");
				ds.Tables[0].Columns.Add("Quantity");
				ds.Tables[0].Columns.Add("Price");
				ds.Tables[0].Columns.Add("Taxable");
				ds.Tables[0].Columns.Add("ManualPrice");
				ds.Tables[0].Columns.Add("CheckSpecifications");
				ds.Tables[0].Columns.Add("WizardCalculated");
				return ds;
			}
		}
	}
}
