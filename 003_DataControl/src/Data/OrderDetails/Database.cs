/*
 * Opens the database at path and calls CreateTable for order-detail Data.
 */
using SQLite;

namespace DataControl.Data.OrderDetails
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
