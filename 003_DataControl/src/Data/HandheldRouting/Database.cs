/*
 * Opens the routing database at path through the base class, then calls CreateTable for Data.
 */
using DataControl.Contracts;
using SQLite;

namespace DataControl.Data.HandheldRouting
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
