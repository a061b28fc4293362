/*
 * Entity with TransactionType, Description and an integer NextNumber, plus the DataSet layout its
 * Manager fills.
 */
using SQLite;
using System.Data;

using DataControl.Contracts;

namespace DataControl.Settings.TransactionCounters
{
	public class Data : BusinessEntityBase
	{
		public Data()
		{
		}
		
		#region Fields
		/// <summary>
		/// Indexed for lookups by transaction type; the index does not make values unique.
		/// </summary>
		[Indexed] 		public string TransactionType {set; get; }
		public string Description {set; get; }
		public int NextNumber {set; get; }
		
		#endregion
		
		
		
		public static DataSet DS 
		{
     		get 
     		{
				DataSet ds = basicDS;
				ds.Tables[0].Columns.Add("TransactionType");
				ds.Tables[0].Columns.Add("Description");
				ds.Tables[0].Columns.Add("NextNumber");
				return ds;
			}
		}
	}
}
