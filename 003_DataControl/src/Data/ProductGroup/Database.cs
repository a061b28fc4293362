/*
 * Opens the database at the given path and requests the product-group table for Data.
 */
using SQLite;
using DataControl.Data.ProductGroup;


namespace DataControl.Data.ProductGroup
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
