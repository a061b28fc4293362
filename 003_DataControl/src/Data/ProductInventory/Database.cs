/*
 * Calls CreateTable for the inventory Data entity on every construction.
 */
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.ProductInventory
{
	public class Database : DataControl.Contracts.Database
	{
		public Database (string path) : base(path)
		{
			CreateTable<Data> ();
		}
	}
}
