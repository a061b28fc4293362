/*
 * Opens the database at path and calls CreateTable for form Data.
 */
using SQLite;

namespace DataControl.Settings.Form
{
    public class Database : Contracts.Database
    {
        public Database(string path)
            : base(path)
        {
            CreateTable<Data>();
        }
    }
}
