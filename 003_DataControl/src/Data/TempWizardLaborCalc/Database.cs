/*
 * Opens the SQLite database at a path and ensures its Data table exists.
 */
using SQLite;
using DataControl.Contracts;

namespace DataControl.Data.TempWizardLaborCalc
{
    public class Database : DataControl.Contracts.Database
    {
        public Database(string path) : base(path)
        {
			CreateTable<Data> ();
        }
    }
}
