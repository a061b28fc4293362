/*
 * Opens the shared contracts database at the given path and creates the table for Product records
 * when the database is constructed.
 */
using DataControl.Contracts;
using SQLite;
namespace DataControl.Data.Product
{
    public class Database : DataControl.Contracts.Database
    {
        public Database(string path) : base(path)
        {
            CreateTable<DataControl.Data.Product.Data>();
        }
    }
}
