using DataControl.Contracts;
using SQLite;
using DataControl.Data;

namespace DataControl.Data.LaborWizardRules
{
	public class Database : DataControl.Contracts.Database
	{
		#region Initialization		
		/// <summary>
		/// Creates the rules table when it is missing, so a new install starts with an empty table.
		/// </summary>
		public Database (string path) : base (path)
		{
			// create the tables if they don't exist
			CreateTable<Data>();
		}
		
		#endregion Initialization

	}
}
