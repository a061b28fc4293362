/*
 * Opens the database at path and calls CreateTable for grid-setting Data.
 */
using SQLite;

namespace DataControl.Settings.FormGridSettings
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
