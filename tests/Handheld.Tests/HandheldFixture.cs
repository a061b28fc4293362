using System.Linq;
using Xunit;

namespace Handheld.Tests
{
    /// <summary>
    /// Writes the Config row before any static constructor reads it; every test class joins this
    /// one collection, so the business logic's static state is never used by two tests at once.
    /// </summary>
    public class HandheldFixture
    {
        public HandheldFixture()
        {
            if (DataControl.Settings.Config.Manager.GetDatas().Count == 0)
            {
                DataControl.Settings.Config.Manager.SaveData(new DataControl.Settings.Config.Data
                {
                    // A row with its own GUIDs is stored without asking GlobalFunctions for a key,
                    // which would load the settings before this row exists.
                    GUIDs = "CONFIG-1",
                    UserName = "tester",
                    LocationName = "TestLocation",
                    CompanyGUID = "TESTCO",
                    LocationCode = "01",
                });
            }
            // Loads the settings that are read once per process now, before a test changes the
            // Config row.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DataControl.GlobalFunctions).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WebServiceLogic.ServiceCalls).TypeHandle);
        }
    }

    [CollectionDefinition("Handheld")]
    public class HandheldCollection : ICollectionFixture<HandheldFixture>
    {
    }
}
