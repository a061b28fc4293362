using DataControl.Contracts;
using SQLite;
using DataControl.Data;

namespace DataControl.Data.HandheldMileage
{
	/// <summary>
	/// Opening the database creates the Data table when it is absent, so the first run on a device
	/// needs no setup step.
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
