/*
 * Binds this entity to its SQLite file and sets up its table on construction.
 */
using System.Linq.Expressions;

using SQLite;


namespace DataControl.Data.InvoiceCabinetProduct
{
	public class Database : DataControl.Contracts.Database
	{
		public Database (string path) : base (path)
		{
			CreateTable<Data>();
		}
	}
}
