/*
 * Opens the database at the given path and requests the price table for Data.
 */
using SQLite;
using DataControl.Data.ProductByCustomerPrice;


namespace DataControl.Data.ProductByCustomerPrice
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
