/*
 * Opens the database at the given path and requests the table for Data.
 */
using SQLite;
using DataControl.Data.GeoTracking;


namespace DataControl.Data.GeoTracking
{
    public class Database : DataControl.Contracts.Database
    {
        public Database(string path)
            : base(path)
        {
            CreateTable<Data>();

        }
    }
}
