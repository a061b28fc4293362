using System;
using DataControl.Contracts;
using System.Data;

namespace DataControl.Data.CustomerContacts
{
    /// <summary>
    /// One contact of a customer, stored in CustomerContactsDB.db3; it carries only the shared
    /// entity fields.
    /// </summary>
    public class Data : BusinessEntityBase
    {
        public Data() { }

        public static DataSet DS
        {
            get
            {
                return BusinessEntityBase.basicDS;
            }
        }

    }
}
