using System;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.CustomerContacts
{
    public class Database: DataControl.Contracts.Database
    {
        /// <summary>
        /// Creates the contacts Data table if it is missing, or adds any new columns.
        /// </summary>
        public Database(String path)
            : base(path)
        {
            CreateTable<Data>();
        }	
    }
}
