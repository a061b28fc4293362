/*
 * Opens the database at the given path and requests the table for Data.
 */
using SQLite;
using DataControl.Data.ProductByCustomer;


namespace DataControl.Data.ProductByCustomer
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
