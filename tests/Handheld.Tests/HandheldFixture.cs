using System;
using System.IO;
using Xunit;

namespace Handheld.Tests
{
    /// <summary>
    /// Starts the back-office server replacement on the test ports and writes the Config row that
    /// points at it before any static constructor reads the settings; every test class joins this
    /// one collection, so the business logic's static state is never used by two tests at once.
    /// </summary>
    public class HandheldFixture : IDisposable
    {
        public const int SyncPort = 32423, BLPort = 32425;

        private static readonly string c_strData = Path.Combine(Path.GetDirectoryName(typeof(HandheldFixture).Assembly.Location), "data");

        public BackOfficeServer.Server Server { get; private set; }

        public HandheldFixture()
        {
            Server = new BackOfficeServer.Server(c_strData, SyncPort, BLPort);
            Server.Start();

            if (DataControl.Settings.Config.Manager.GetDatas().Count == 0)
            {
                DataControl.Settings.Config.Manager.SaveData(new DataControl.Settings.Config.Data
                {
                    // A row with its own GUIDs is stored without asking GlobalFunctions for a key,
                    // which would load the settings before this row exists.
                    GUIDs = "CONFIG-1",
                    UserName = "alex",
                    Password = "secret",
                    LocationName = "Truck1",
                    CompanyGUID = "COMP1",
                    CompanyCode = "DEMO",
                    LocationCode = "01",
                    URLMain = "http://127.0.0.1",
                    URLSecondary = "http://127.0.0.1",
                    BLWSName = "BusinessLogicWS.asmx",
                    BLWSPort = BLPort,
                    SyncWSName = "Synchronize.asmx",
                    SyncWSPort = SyncPort,
                });
            }
            // Loads the settings that are read once per process now, before a test changes the
            // Config row.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DataControl.GlobalFunctions).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WebServiceLogic.ServiceCalls).TypeHandle);
        }

        /// <summary>Runs p_action while the server is unreachable, then starts a fresh one.</summary>
        public void WhileServerDown(Action p_action)
        {
            Server.Stop();
            try
            {
                p_action();
            }
            finally
            {
                Server = new BackOfficeServer.Server(c_strData, SyncPort, BLPort);
                Server.Start();
            }
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    [CollectionDefinition("Handheld")]
    public class HandheldCollection : ICollectionFixture<HandheldFixture>
    {
    }
}
