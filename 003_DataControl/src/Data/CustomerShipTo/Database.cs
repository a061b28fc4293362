using System;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.CustomerShipTo
{
    public class Database: DataControl.Contracts.Database
    {
        /// <summary>
        /// Creates the ship-to Data table if it is missing, or adds any new columns.
        /// </summary>
        public Database(String path)
            : base(path)
        {
            CreateTable<Data>();
        }	
    }
}
