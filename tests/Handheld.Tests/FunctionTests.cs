/*
 * Checks two stand-alone functions that write through DataControl managers. One adjusts a
 * product's truck quantity and logs each change; the other writes a message tagged with the Config
 * row. Each test uses a fresh id, so rows from earlier runs cannot match.
 */
using System.Linq;
using Xunit;
using static Handheld.Tests.LocalRows;
using ProductLocation = BusinessLogicStand.Function.ProductLocation;
using Message = BusinessLogicStand.Function.Message;
using Location = DataControl.Data.ProductLocation;
using Inventory = DataControl.Data.ProductInventory;
using Config = DataControl.Settings.Config;
using Msg = DataControl.Data.Messages;

namespace Handheld.Tests
{
    [Collection("Handheld")]
    public class FunctionTests
    {
        [Fact]
        public void AddQtyToLocationGroupCreatesOneLocationThenAdjustsItAndLogsEachChange()
        {
            string p = NewId();
            // Adding 5 and then -2 leaves 3 in the product's single location row. Each call adds
            // its own log row, read back in id order, linked to that location and stored with
            // Inactive and NotProcessedByHH both 0.
            ProductLocation.AddQtyToLocationGroup(p, 5m, "Restock");
            ProductLocation.AddQtyToLocationGroup(p, -2m, "Sold");

            var loc = Assert.Single(Location.Manager.GetDatas("tblProductGUIDs", p, ""));
            Assert.Equal(3m, loc.QtyInTruck);
            var log = Inventory.Manager.GetDatas("tblProductGUIDs", p, "id");
            Assert.Equal(new[] { (5m, "Restock"), (-2m, "Sold") }, log.Select(l => (l.Quantity, l.Notes)));
            Assert.All(log, l => Assert.Equal((loc.GUIDs, 0, 0), (l.tblProductLocationGUIDs, l.Inactive, l.NotProcessedByHH)));
        }

        [Fact]
        public void WriteMessageSavesItTaggedWithTheConfigRow()
        {
            string subject = NewId();
            Message.writeMessage(subject, "Truck restocked", false);

            var m = Assert.Single(Msg.Manager.GetDatas("Subject", subject, ""));
            // The message's tblSynchronizeGUIDs is expected to equal the GUIDs of the first Config
            // row.
            Assert.Equal(("Truck restocked", Config.Manager.GetDatas()[0].GUIDs, 0), (m.Message, m.tblSynchronizeGUIDs, m.Inactive));
        }
    }
}
