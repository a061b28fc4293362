/*
 * Entity holding tblCustomerGUIDs and tblProductGUIDs values, plus the DataSet layout the Manager
 * fills.
 */
using SQLite;
using System.Data;

using DataControl.Contracts;

namespace DataControl.Data.CustomerProductsDoNotSell
{
	public class Data : BusinessEntityBase
	{
		public Data()
		{
		}
		
		#region Fields
		[Indexed] 		public string tblCustomerGUIDs {set; get; }
		public string tblProductGUIDs {set; get; }
		
		#endregion
		
		/// <summary>
		/// Column names here must match the keys Manager.CreateDS writes, since a DataRow throws on
		/// an unknown column name.
		/// </summary>
		public static DataSet DS 
		{
     		get 
     		{
				DataSet ds = basicDS;
				ds.Tables[0].Columns.Add("tblCustomerGUIDs");
				ds.Tables[0].Columns.Add("tblProductGUIDs");
				return ds;
			}
		}
	}
}
