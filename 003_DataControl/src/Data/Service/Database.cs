/*
 * Opens the service database at path through the base class and calls CreateTable for Data.
 */
using DataControl.Contracts;
using SQLite;

namespace DataControl.Data.Service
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
