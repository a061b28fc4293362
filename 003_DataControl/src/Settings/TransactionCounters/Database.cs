/*
 * Binds the counter entity to its SQLite file and sets up its table.
 */
using System.Linq.Expressions;

using SQLite;


namespace DataControl.Settings.TransactionCounters
{
	public class Database : DataControl.Contracts.Database
	{
		public Database (string path) : base (path)
		{
			CreateTable<Data>();
		}
	}
}
