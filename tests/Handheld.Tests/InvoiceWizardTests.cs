/*
 * Tests the invoice wizard's labor calculation and its clean-up of cabinet lines. CalculateLabor
 * turns the clock rows saved for an invoice into one TempWizardLaborCalc row per technician per
 * day, split into travel and site minutes under a labor rule. RemoveWizardLabor and
 * RemoveCheckList set chosen lines to quantity 0 and Inactive 1, and leave the other lines as
 * stored.
 */
using System;
using System.Linq;
using Xunit;
using static Handheld.Tests.LocalRows;
using Wizard = BusinessLogicStand.Invoice.InvoiceWizard;
using Cab = DataControl.Data.InvoiceCabinet;
using Prod = DataControl.Data.Product;
using Rules = DataControl.Data.LaborWizardRules;
using TempLabor = DataControl.Data.TempWizardLaborCalc;
using Clock = DataControl.Data.TimeClock;

namespace Handheld.Tests
{
    [Collection("Handheld")]
    public class InvoiceWizardTests
    {
        /// <summary>
        /// A fixed date keeps the grouping by day predictable, whatever the current time.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2021, 6, 14, 9, 0, 0);

        /// <summary>
        /// billTravel and round1015 are copied into the rule, and the unique name gives each test
        /// its own rule.
        /// </summary>
        private static string Rule(int billTravel, int round1015) =>
            Save(Rules.Manager.SaveData, new Rules.Data { Name = NewId(), BillTravelTime = billTravel, Round1015 = round1015 }).GUIDs;

        /// <summary>A closed clock of the technician on the invoice, started at <paramref name="start"/>.</summary>
        private static void Clocked(string invoice, string tech, DateTime start, int minutes, string notes) =>
            Clock.Manager.SaveData(new Clock.Data { GUIDs = NewId(), tblInvoiceGUIDs = invoice, CreateUser = tech, CreateDateTime = start,
                StartClock = start, StopClock = start.AddMinutes(minutes), Notes = notes });

        /// <summary>
        /// Finds the technician's row for one date. Single fails if the calculation made no row or
        /// more than one.
        /// </summary>
        private static TempLabor.Data Labor(string tech, DateTime day) =>
            TempLabor.Manager.GetDatas("TechName", tech, "").Single(l => l.Date.Date == day.Date);

        /// <summary>
        /// Labor 1 makes a labor product and CheckOnly 1 a check-list product, as the removal tests
        /// use them.
        /// </summary>
        private static string Product(int labor, int checkOnly) =>
            Save(r => Prod.Manager.SaveData(r, false), new Prod.Data { Code = NewId(), Labor = labor, CheckOnly = checkOnly }).GUIDs;

        [Fact]
        public void CalculateLaborTotalsTravelAndSiteMinutesPerTechnicianPerDay()
        {
            string inv = NewId(), amy = NewId(), bob = NewId();
            // Amy on the first day has 25 travel minutes and 40 + 20 = 60 site minutes, and her
            // second day gets its own row with 30. Bob's only count is 15 site minutes: neither
            // the Lunch clock nor the clock without a stop time adds anything. That gives three
            // rows in all.
            Clocked(inv, amy, Day, 25, "Start Travel Time");
            Clocked(inv, amy, Day.AddMinutes(30), 40, "Starting Appointment");
            Clocked(inv, amy, Day.AddHours(4), 20, "Resuming Appointment");
            Clocked(inv, amy, Day.AddDays(1), 30, "Starting Appointment");
            Clocked(inv, bob, Day, 15, "Starting Appointment");
            Clocked(inv, bob, Day.AddHours(1), 30, "Lunch");
            Clock.Manager.SaveData(new Clock.Data { GUIDs = NewId(), tblInvoiceGUIDs = inv, CreateUser = bob, CreateDateTime = Day.AddHours(2),
                StartClock = Day.AddHours(2), Notes = "Resuming Appointment" }); // still running: no stop time

            Wizard.CalculateLabor(Rule(1, 0), inv);

            Assert.Equal(3, TempLabor.Manager.GetDatas().Count);
            var a = Labor(amy, Day);
            // BillTravel is copied from the rule, and Manual stays false.
            Assert.Equal((25m, 60m, 1, false), (a.TravelTime, a.SiteTime, a.BillTravel, a.Manual));
            Assert.Equal((0m, 30m), (Labor(amy, Day.AddDays(1)).TravelTime, Labor(amy, Day.AddDays(1)).SiteTime));
            Assert.Equal((0m, 15m), (Labor(bob, Day).TravelTime, Labor(bob, Day).SiteTime));
        }

        [Fact]
        public void CalculateLaborRoundsOnlySiteMinutesAndOnlyUnderTheRule()
        {
            string inv = NewId();
            // The two arrays pair each site length with its expected result under Round1015, such
            // as 5 to 10, 16 to 20 and 23 to 30. The first technician's 23 travel minutes are not
            // rounded.
            int[] site = { 5, 11, 14, 15, 16, 23, 41, 45, 49, 60 };
            int[] rounded = { 10, 15, 15, 15, 20, 30, 45, 45, 50, 60 };
            string[] techs = site.Select(m => NewId()).ToArray();
            for (int i = 0; i < site.Length; i++)
                Clocked(inv, techs[i], Day, site[i], "Starting Appointment");
            Clocked(inv, techs[0], Day.AddHours(2), 23, "Start Travel Time");

            Wizard.CalculateLabor(Rule(0, 1), inv);
            Assert.Equal(rounded.Select(m => (decimal)m), techs.Select(t => Labor(t, Day).SiteTime));
            Assert.Equal(23m, Labor(techs[0], Day).TravelTime);

            // With Round1015 0 the same clocks keep their exact minutes. Labor still finds one row
            // per technician, so the rows are replaced rather than added to.
            Wizard.CalculateLabor(Rule(0, 0), inv);
            Assert.Equal(site.Select(m => (decimal)m), techs.Select(t => Labor(t, Day).SiteTime));
        }

        [Fact]
        public void RemoveWizardLaborClearsOnlyWizardLaborInOpenBookCabinets()
        {
            // Only the wizard labor line in the cabinet without a ship-to link is zeroed and made
            // inactive. Several lines keep their quantity and Inactive 0: a line pointing at no
            // product, a hand-added labor line, a check-only labor line, a wizard part line, and a
            // wizard labor line in the ship-to cabinet.
            string inv = NewId(), open = InvoiceTests.Cabinet(inv), shipTo = InvoiceTests.Cabinet(inv, NewId());
            string labor = Product(1, 0), checkLabor = Product(1, 1), part = Product(0, 0);
            var gone = InvoiceTests.Line(open, NewId(), 1, 30m, wizard: 1); // its product is gone
            var removed = InvoiceTests.Line(open, labor, 2, 30m, wizard: 1);
            var kept = new[] { gone, InvoiceTests.Line(open, labor, 1, 30m), InvoiceTests.Line(open, checkLabor, 1, 0m, wizard: 1),
                InvoiceTests.Line(open, part, 3, 5m, wizard: 1), InvoiceTests.Line(shipTo, labor, 2, 30m, wizard: 1) };

            Wizard.RemoveWizardLabor(inv);

            Assert.Equal((0m, 1), (InvoiceTests.Stored(removed).Quantity, InvoiceTests.Stored(removed).Inactive));
            Assert.All(kept, k => Assert.Equal((k.Quantity, 0), (InvoiceTests.Stored(k).Quantity, InvoiceTests.Stored(k).Inactive)));
        }

        [Fact]
        public void RemoveCheckListClearsCheckOnlyLinesAndMarksTheCabinet()
        {
            string cab = InvoiceTests.Cabinet(NewId());
            // The check-only line is zeroed and made inactive while the part line stays, and a
            // line without a product does not stop the call. The cabinet's PercentDisc becomes
            // -99.
            var check = InvoiceTests.Line(cab, Product(0, 1), 1, 0m);
            var part = InvoiceTests.Line(cab, Product(0, 0), 2, 5m);
            InvoiceTests.Line(cab, NewId(), 1, 5m); // its product is gone

            Wizard.RemoveCheckList(cab);

            Assert.Equal((0m, 1), (InvoiceTests.Stored(check).Quantity, InvoiceTests.Stored(check).Inactive));
            Assert.Equal((2m, 0), (InvoiceTests.Stored(part).Quantity, InvoiceTests.Stored(part).Inactive));
            Assert.Equal(-99m, Cab.Manager.GetDatas("GUIDs", cab, "")[0].PercentDisc);
        }
    }
}
