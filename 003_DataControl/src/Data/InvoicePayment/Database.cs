using DataControl.Contracts;
using SQLite;
using DataControl.Data;

namespace DataControl.Data.InvoicePayment
{
	/// <summary>
	/// Creating the database makes sure the payment table exists before any query runs.
	/// </summary>
	public class Database : DataControl.Contracts.Database
	{
		#region Initialization		
		public Database (string path) : base (path)
		{
			// create the tables if they don't exist
			CreateTable<Data>();
		}
		
		#endregion Initialization

	}
}
