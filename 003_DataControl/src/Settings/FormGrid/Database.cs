/*
 * Opens the database at path and calls CreateTable for form-grid Data.
 */
using SQLite;

namespace DataControl.Settings.FormGrid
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
