using System;
using System.Data;

using DataControl.Contracts;

namespace DataControl.Data.CustomerBillTo
{
    /// <summary>
    /// Bill-to record of a customer; it carries only the shared entity fields.
    /// </summary>
    public class Data : BusinessEntityBase
    {
        public Data()
        {
        }

        public static DataSet DS
        {
            get
            {
                return basicDS;
            }
        }
    }
}
