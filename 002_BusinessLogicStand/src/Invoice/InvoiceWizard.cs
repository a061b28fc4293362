/*
 * Works out labor minutes for an invoice and clears lines the wizard created. CalculateLabor
 * empties the temporary labor table. It then folds the invoice's time-clock rows into one row per
 * technician and calendar day, adding each row's minutes to travel or site time based on its
 * notes. It can also round site minutes upward. RemoveWizardLabor zeroes and deactivates
 * wizard-calculated labor lines in cabinets with no ship-to cabinet link. RemoveCheckList does the
 * same for the check-only lines of one cabinet, then writes -99 to that cabinet's PercentDisc.
 * Both remove methods swallow all errors.
 */
using System;
using System.Collections.Generic;
using DataControl.Data.LaborWizardRules;
using DataControl.Data.TempWizardLaborCalc;

namespace BusinessLogicStand.Invoice
{
    public class InvoiceWizard
    {
        public static void CalculateLabor(string p_strInvLaborWizardRulesGUIDs, string p_strInvoiceGUIDs)
        {
            // laborRule[0] is read in the rounding step and whenever a day row is created, and
            // this method has no catch, so an unknown rule identifier throws to the caller.
            IList<DataControl.Data.LaborWizardRules.Data> laborRule = DataControl.Data.LaborWizardRules.Manager.GetDatas(
                "GUIDs", p_strInvLaborWizardRulesGUIDs, "");
            // GetDatas without a filter returns every temporary row. Deleting each one, walking
            // backwards, leaves the table holding only this invoice's days once the loop below
            // finishes.
            IList<DataControl.Data.TempWizardLaborCalc.Data> wizardLabor = DataControl.Data.TempWizardLaborCalc.Manager.GetDatas();
            // Erase the temporary Wizard labor calc table
            for (int i = wizardLabor.Count - 1; i >= 0; i--)
            {
                DataControl.Data.TempWizardLaborCalc.Manager.DeleteData(wizardLabor[i]);
            }

            // How long did it really take to do the work?
            IList<DataControl.Data.TimeClock.Data> timeClocks = 
                DataControl.Data.TimeClock.Manager.GetDatas("tblInvoiceGUIDs", p_strInvoiceGUIDs, "CreateDateTime");
            // Rows are ordered by CreateDateTime. Each row's day and technician come from its
            // creation time and creating user, not from its start time.
            for (int i = 0; i < timeClocks.Count; i++)
            {
                // Does the date already exists?
                wizardLabor = DataControl.Data.TempWizardLaborCalc.Manager.GetDatas(
                    "TechName", timeClocks[i].CreateUser, "");
                DataControl.Data.TempWizardLaborCalc.Data dayLabor = null;

                for (int j = 0; j < wizardLabor.Count; j++)
                {
                    DateTime startDate = wizardLabor[j].Date;

                    // Days are matched by their short date text, so two clock rows on the same
                    // date add into one record whatever their times of day.
                    if (startDate.ToShortDateString() == 
                        timeClocks[i].CreateDateTime.ToShortDateString())
                    {
                        dayLabor = wizardLabor[j];
                        // Setting j past the count stops the search at the first match.
                        j = wizardLabor.Count + 1; // break out of for
                    }

                }
                // A new day row takes BillTravel from the rule and starts as not manual. It is
                // saved only at the end of this pass.
                if (dayLabor == null)
                {
                    // Create it
                    dayLabor = new DataControl.Data.TempWizardLaborCalc.Data();
                    dayLabor.Date = timeClocks[i].CreateDateTime;
                    dayLabor.TechName = timeClocks[i].CreateUser;
                    dayLabor.BillTravel = laborRule[0].BillTravelTime;
                    dayLabor.Manual = false;
                }

                // A clock with no stop time is still at its pre-1970 value (running, as
                // TimeClockRunning reads it) and adds no minutes yet.
                double d = (timeClocks[i].StopClock -
                    timeClocks[i].StartClock).TotalMinutes;
                // Whole minutes only. Math.Round on a double rounds midpoints to even, so 37.6
                // becomes 38, 37.5 becomes 38 and 36.5 becomes 36.
                d = Math.Round(d, 0);
                if (timeClocks[i].StopClock < DateTime.Parse("01/01/1970"))
                {
                    d = 0;
                }
                // Notes containing "Start Travel Time" add to travel time. "Starting Appointment"
                // or "Resuming Appointment" add to site time. Any other note adds nothing, but the
                // day row is still saved. d is a whole number, so its text parses as a decimal.
                if (timeClocks[i].Notes.IndexOf("Start Travel Time") > -1)
                {
                    dayLabor.TravelTime = dayLabor.TravelTime + decimal.Parse(d.ToString());
                }
                else if (timeClocks[i].Notes.IndexOf("Starting Appointment") > -1 || 
                    timeClocks[i].Notes.IndexOf("Resuming Appointment") > -1 )
                {
                    dayLabor.SiteTime = dayLabor.SiteTime + decimal.Parse(d.ToString());
                }

                DataControl.Data.TempWizardLaborCalc.Manager.SaveData(dayLabor);
            }

            // Rereads every temporary row, which now holds only this invoice's days.
            wizardLabor = DataControl.Data.TempWizardLaborCalc.Manager.GetDatas();
            // Round up labor times
            if (laborRule[0].Round1015 == 1)
            {
                for (int i = 0; i < wizardLabor.Count; i++)
                {
                    // Works on the last digits of the minute text. Endings 0, 15 and 45 stay as
                    // they are. Endings 11 to 14 and 41 to 44 go up to 15 or 45, such as 42 to 45.
                    // Other endings from 1 to 9 go up to the next ten, such as 22 to 30, 25 to 30,
                    // 37 to 40 and 51 to 60. Because 20 or 30 stays, the results are not all
                    // quarter hours.
                    if (wizardLabor[i].SiteTime.ToString().EndsWith("0") ||
                        wizardLabor[i].SiteTime.ToString().EndsWith("15") ||
                        wizardLabor[i].SiteTime.ToString().EndsWith("45"))
                    {
                        // Nothing to do here
                    }
                    else if (wizardLabor[i].SiteTime.ToString().EndsWith("1"))
                    {
                        if (wizardLabor[i].SiteTime.ToString().EndsWith("11") ||
                            wizardLabor[i].SiteTime.ToString().EndsWith("41"))
                            wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 4;
                        else
                            wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 9;
                    }
                    else if (wizardLabor[i].SiteTime.ToString().EndsWith("2"))
                    {
                        if (wizardLabor[i].SiteTime.ToString().EndsWith("12") ||
                            wizardLabor[i].SiteTime.ToString().EndsWith("42"))
                            wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 3;
                        else
                            wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 8;
                    }
                    else if (wizardLabor[i].SiteTime.ToString().EndsWith("3"))
                    {
                        if (wizardLabor[i].SiteTime.ToString().EndsWith("13") ||
                            wizardLabor[i].SiteTime.ToString().EndsWith("43"))
                            wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 2;
                        else
                            wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 7;
                    }
                    else if (wizardLabor[i].SiteTime.ToString().EndsWith("4"))
                    {
                        if (wizardLabor[i].SiteTime.ToString().EndsWith("14") ||
                            wizardLabor[i].SiteTime.ToString().EndsWith("44"))
                            wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 1;
                        else
                            wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 6;
                    }
                    else if (wizardLabor[i].SiteTime.ToString().EndsWith("5") ||
                        wizardLabor[i].SiteTime.ToString().EndsWith("15") ||
                        wizardLabor[i].SiteTime.ToString().EndsWith("45"))
                    {
                        wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 5;
                    }
                    else if (wizardLabor[i].SiteTime.ToString().EndsWith("6"))
                    {
                        wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 4;
                    }
                    else if (wizardLabor[i].SiteTime.ToString().EndsWith("7"))
                    {
                        wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 3;
                    }
                    else if (wizardLabor[i].SiteTime.ToString().EndsWith("8"))
                    {
                        wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 2;
                    }
                    else if (wizardLabor[i].SiteTime.ToString().EndsWith("9"))
                    {
                        wizardLabor[i].SiteTime = wizardLabor[i].SiteTime + 1;
                    }
                    // Every row is saved, whether or not its value changed.
                    DataControl.Data.TempWizardLaborCalc.Manager.SaveData(wizardLabor[i]);
                }
            }


        }

        public static void RemoveWizardLabor(string p_strInvoiceGUIDs)
        {
            // Any exception silently ends the whole pass, and lines already saved keep their
            // changes.
            try
            {
                // Lists every cabinet on the invoice. The cabinet's product lines are then loaded
                // one cabinet at a time.
                IList<DataControl.Data.InvoiceCabinet.Data> cabinets =
                    DataControl.Data.InvoiceCabinet.Manager.GetDatas(
                    "tblInvoiceGUIDs", p_strInvoiceGUIDs, "");
                // Search every Cabinet
                for (int i = 0; i < cabinets.Count; i++)
                {
                    // Only open book cabinets are calculated by this Wizard.
                    if (cabinets[i].tblCustomerShipToCabinetGUIDs == null ||
                        cabinets[i].tblCustomerShipToCabinetGUIDs == "")
                    {
                        IList<DataControl.Data.InvoiceCabinetProduct.Data> parts =
                            DataControl.Data.InvoiceCabinetProduct.Manager.
                            GetDatas("tblInvoiceCabinetGUIDs", cabinets[i].GUIDs, "");

                        // Search every Product in the Cabinet
                        for (int j = 0; j < parts.Count; j++)
                        {
                            // Was this part quantity calculated by the Wizard?
                            if (parts[j].WizardCalculated == 1)
                            {
                                // The product record decides whether a line counts as labor and
                                // whether it is check-only.
                                IList<DataControl.Data.Product.Data> data
                                    = DataControl.Data.Product.Manager.GetDatas(
                                            "GUIDs", parts[j].tblProductGUIDs, "");

                                if (data != null && data.Count > 0)
                                {
                                    // Only labor items that are not check-only are removed. A
                                    // line whose product is gone is passed over.
                                    if (data[0].CheckOnly != 1 && data[0].Labor == 1)
                                    {
                                        // The line is kept but zeroed and marked inactive instead
                                        // of deleted, so it can still be read later.
                                        parts[j].Quantity = 0;
                                        parts[j].Inactive = 1;
                                        DataControl.Data.InvoiceCabinetProduct.Manager.SaveData(parts[j]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public static void RemoveCheckList(string p_strInvoiceCabinetGUIDs)
        {
            // Errors are swallowed, so a failure partway through leaves some lines cleared and the
            // cabinet's discount possibly unchanged.
            try
            {
                IList<DataControl.Data.InvoiceCabinetProduct.Data> Parts =
                    DataControl.Data.InvoiceCabinetProduct.Manager.
                    GetDatas("tblInvoiceCabinetGUIDs", p_strInvoiceCabinetGUIDs, "");

                // Search every Product in the Cabinet
                for (int j = Parts.Count - 1; j >= 0; j--)
                {
                    // Every line whose product is check-only is zeroed and deactivated, whether or
                    // not the wizard created it. A line whose product is missing is passed over.
                    IList<DataControl.Data.Product.Data> data
                        = DataControl.Data.Product.Manager.GetDatas("GUIDs", Parts[j].tblProductGUIDs, "");
                    if (data != null && data.Count > 0)
                    {
                        if (data[0].CheckOnly == 1)
                        {
                            Parts[j].Quantity = 0;
                            Parts[j].Inactive = 1;
                            DataControl.Data.InvoiceCabinetProduct.Manager.SaveData(Parts[j]);
                        }
                    }
                }

                IList<DataControl.Data.InvoiceCabinet.Data> Datas =
                    DataControl.Data.InvoiceCabinet.Manager.
                    GetDatas("GUIDs", p_strInvoiceCabinetGUIDs, "");
                if (Datas.Count > 0)
                {
                    // PercentDisc is set to -99 only after the lines are cleared, and only on the
                    // first cabinet that matches the identifier.
                    Datas[0].PercentDisc = -99;
                    DataControl.Data.InvoiceCabinet.Manager.SaveData(Datas[0]);
                }

            }
            catch
            {
            }
        
        }

    }
}
