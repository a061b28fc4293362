/*
 * Defines the row type kept in the TempWizardLaborCalc table: the shared entity columns plus
 * technician name, date, decimal times and price, three integer flags and a Manual switch.
 */
using System;
using DataControl.Contracts;
using SQLite;

namespace DataControl.Data.TempWizardLaborCalc
{ 
    public class Data: DataControl.Contracts.BusinessEntityBase
    {
        public Data()
        {
        }

        [Indexed]
        public string TechName { get; set; }       
        public DateTime Date { get; set; }
        public decimal TravelTime { get; set; }
        public decimal SiteTime { get; set; }
        public decimal Price { get; set; }
        public int BillTravel { get; set; }
        public int InitialVisit { get; set; }
        public int TripCharge { get; set; }
        public bool Manual { get; set; }
    }
}
