/*
 * Opens the shared contracts database at the given path and creates the table for CustomerBillTo
 * records when the database is constructed.
 */
using DataControl.Contracts;
using SQLite;
namespace DataControl.Data.CustomerBillTo
{
    public class Database : DataControl.Contracts.Database
    {
        public Database(string path) : base(path)
        {
            CreateTable<DataControl.Data.CustomerBillTo.Data>();
        }
    }
}
