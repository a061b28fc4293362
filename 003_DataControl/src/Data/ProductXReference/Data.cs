using System.Data;
using SQLite;
using DataControl.Contracts;


namespace DataControl.Data.ProductXReference
{
	/// <summary>
	/// This is your entity; the object that will end up in your database.
	/// All the properties you want to persist should be defined in this class.
	/// </summary>
	public class Data : BusinessEntityBase
	{
		/// <summary>
		/// Cross-reference code for a product. ReferenceCodeType groups the codes, and one product
		/// can have many.
		/// </summary>
		public Data () 
		{
		}

		[Indexed]
		/// <summary>
		/// Foreign key to Product table
		/// </summary>
		public string tblProductGUIDs { get; set; }
		
		public string ReferenceCodeType { get; set; }
		
		public string ReferenceCode { get; set; }

		/// <summary>
		/// New schema per call: base columns plus the product link, type and code.
		/// </summary>
		public static new DataSet DS
		{
			get
			{
				DataSet ds = BusinessEntityBase.basicDS;
				ds.Tables[0].Columns.Add("tblProductGUIDs");
				ds.Tables[0].Columns.Add("ReferenceCodeType");
				ds.Tables[0].Columns.Add("ReferenceCode");
				return(ds);
			}
		}
	}
}
