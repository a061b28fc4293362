/*
 * Opens the SQLite database at a path and ensures the Data table exists.
 */
using SQLite;
using DataControl.Contracts;

namespace DataControl.Settings.Licensing
{
    public class Database : DataControl.Contracts.Database
    {
        public Database(string path) : base(path)
        {
			CreateTable<Data> ();
        }
    }
}
