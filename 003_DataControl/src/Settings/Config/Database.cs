/*
 * Opens the settings database and creates or updates its Data table when the connection is made.
 */
using System;
using SQLite;
using DataControl.Contracts;

namespace DataControl.Settings.Config
{
    public class Database: DataControl.Contracts.Database
    {
        public Database(String path)
            : base(path)
        {
            // Creates the table if it is absent and adds newly declared columns.
            CreateTable<Data>();
        }	
    }
}
