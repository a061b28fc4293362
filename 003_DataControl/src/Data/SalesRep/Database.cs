namespace DataControl.Data.SalesRep
{
	using Contracts;

	using SQLite;
	
	/// <summary>
	/// Database functions
	/// </summary>
	public class Database : Contracts.Database
	{

		#region " Constructor "

		/// <summary>
		/// Constructor 
		/// </summary>
		public Database(string path) : base(path)
		{
			// Creates the table for Data when the database is opened.
			CreateTable<Data>();
		}

		#endregion
	}
}
