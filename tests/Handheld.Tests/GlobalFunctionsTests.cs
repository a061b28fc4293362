/*
 * Covers the time clock that GlobalFunctions keeps running across calls, and its decimal rounding.
 * The clock test first stops any clock an earlier test left running. It then walks through start,
 * a repeated start, a switch to another customer, and stop, reading each clock row back by
 * customer.
 */
using System;
using System.Linq;
using Xunit;
using static Handheld.Tests.LocalRows;
using GF = BusinessLogicStand.GlobalFunctions;
using Clock = DataControl.Data.TimeClock;

namespace Handheld.Tests
{
    [Collection("Handheld")]
    public class GlobalFunctionsTests
    {
        /// <summary>
        /// A stop time earlier than this date counts as "not stopped", so a running clock's row
        /// holds such a value.
        /// </summary>
        private static readonly DateTime Open = new DateTime(1970, 1, 1);

        private static Clock.Data ClockOf(string customer) => Assert.Single(Clock.Manager.GetDatas("tblCustomerGUIDs", customer, ""));

        [Fact]
        public void TimeClockStartsKeepsRunningClockSwitchesCustomerAndStops()
        {
            // The loop stops at most 100 times, so a clock that never reports stopped fails the
            // assertion instead of looping forever.
            for (int i = 0; i < 100 && GF.TimeClockRunning; i++)
                GF.StopTimeClock();
            Assert.False(GF.TimeClockRunning);
            string first = NewId(), second = NewId(), inv = NewId(), route = NewId();

            GF.StartTimeClock(first, "Start Travel Time");
            DateTime started = ClockOf(first).StartClock;
            // Starting again for the same customer keeps the running row, along with its start
            // time and notes.
            GF.StartTimeClock(first);
            Assert.True(GF.TimeClockRunning);
            Assert.Equal((started, "Start Travel Time"), (ClockOf(first).StartClock, ClockOf(first).Notes));
            Assert.True(ClockOf(first).StopClock < Open);

            // Switching customers closes the first clock and opens a new row that carries the
            // invoice and routing GUIDs.
            GF.StartTimeClock(second, inv, route, "Starting Appointment");
            Assert.True(ClockOf(first).StopClock >= started);
            var now = ClockOf(second);
            Assert.Equal((inv, route, true), (now.tblInvoiceGUIDs, now.tblHandheldRoutingGUIDs, now.StopClock < Open));

            GF.StopTimeClock();
            Assert.False(GF.TimeClockRunning);
            Assert.True(ClockOf(second).StopClock >= now.StartClock);
        }

        [Fact]
        public void RoundUpRoundsHalfAwayFromZero()
        {
            // Midpoints move away from zero: 2.345 becomes 2.35 and -2.345 becomes -2.35, where
            // Math.Round's default to-even rule would give 2.34. At zero places, 2.5 becomes 3.
            Assert.Equal(new[] { 2.35m, 2.34m, -2.35m, -2.34m, 3m },
                new[] { GF.RoundUp(2.345m, 2), GF.RoundUp(2.344m, 2), GF.RoundUp(-2.345m, 2), GF.RoundUp(-2.344m, 2), GF.RoundUp(2.5m, 0) });
        }
    }
}
