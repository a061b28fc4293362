using System;
using System.Linq;
using Android.App;
using Xunit;
using Config = DataControl.Settings.Config;

namespace Handheld.Tests
{
    /// <summary>
    /// The app's screens, opened and used through the Android stand-in as the device does.
    /// </summary>
    [Collection("Handheld")]
    public class AppTests : IDisposable
    {
        private readonly Config.Data c_saved;

        public AppTests()
        {
            Host.Reset();
            c_saved = Config.Manager.GetDatas()[0];
        }

        public void Dispose()
        {
            Host.Reset();
            foreach (var row in Config.Manager.GetDatas())
            {
                Config.Manager.DeleteData(row);
            }
            c_saved.id = 0;
            Config.Manager.SaveData(c_saved);
        }

        private static void ClearConfig()
        {
            foreach (var row in Config.Manager.GetDatas())
            {
                Config.Manager.DeleteData(row);
            }
        }

        [Fact]
        public void StartOpensTheReportsMenuAndTheSettingsWhileNoUserIsStored()
        {
            ClearConfig();
            Host.Launch(Host.Launchers(typeof(TrakkerAndroid.Resource).Assembly).Single(t => t.Name == "SplashActivity"));

            Assert.Equal(new[] { "ReportsActivity", "CommSettingsActivity" }, Host.Stack.Select(a => a.GetType().Name));
        }

        [Fact]
        public void SettingsShowDefaultsAndSaveTheRow()
        {
            ClearConfig();
            Host.Launch(typeof(TrakkerAndroid.CommSettingsActivity));
            Assert.Equal("http://192.168.1.152", ((Android.Widget.EditText)Host.Find("CommSettings_txtURLPrimary")).Text);
            Assert.Equal("32325", ((Android.Widget.EditText)Host.Find("CommSettings_txtBLPort")).Text);
            Assert.Equal("1/1/0001 12:00:00 AM", ((Android.Widget.EditText)Host.Find("CommSettings_txtLastPull")).Text);

            Host.TypeText("CommSettings_txtURLPrimary", "http://127.0.0.1");
            Host.TypeText("CommSettings_txtUserName", "admin");
            Host.TypeText("CommSettings_txtPassword", "secret");
            Host.TypeText("CommSettings_txtLastPull", "not a date");
            Host.Click("CommSettings_btnSave");

            Assert.Null(Host.Top);
            var row = Config.Manager.GetDatas().Single();
            Assert.Equal("http://127.0.0.1", row.URLMain);
            Assert.Equal("admin", row.UserName);
            Assert.Equal(32325, row.BLWSPort);
            Assert.Equal("BusinessLogicWS.asmx", row.BLWSName);
            Assert.Equal(new DateTime(2006, 1, 1), row.LastPull);

            // The same port as the sync service puts the business logic under JobTrakker/.
            Host.Launch(typeof(TrakkerAndroid.CommSettingsActivity));
            Assert.Equal("admin", ((Android.Widget.EditText)Host.Find("CommSettings_txtUserName")).Text);
            Host.TypeText("CommSettings_txtBLPort", "32323");
            Host.Click("CommSettings_btnSave");
            row = Config.Manager.GetDatas().Single();
            Assert.Equal("JobTrakker/BusinessLogicWS.asmx", row.BLWSName);
        }
    }
}
