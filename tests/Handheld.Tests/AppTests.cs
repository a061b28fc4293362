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
        private readonly HandheldFixture c_fixture;

        public AppTests(HandheldFixture fixture)
        {
            c_fixture = fixture;
            Host.Reset();
            // Needs at least one config row when a test starts; indexing an empty result throws,
            // so a Dispose that failed to write the row back makes the following tests fail here.
            c_saved = Config.Manager.GetDatas()[0];
        }

        public void Dispose()
        {
            Host.Reset();
            ClearConfig();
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
            // With the config table empty, starting from the splash entry leaves the settings
            // screen on top of the reports menu; back finishes the settings and uncovers the menu.
            ClearConfig();
            Host.Launch(Host.Launchers(typeof(TrakkerAndroid.Resource).Assembly).Single(t => t.Name == "SplashActivity"));

            Assert.IsType<TrakkerAndroid.CommSettingsActivity>(Host.Top);
            Host.Back();
            Assert.IsType<TrakkerAndroid.ReportsActivity>(Host.Top);
        }

        [Fact]
        public void SettingsShowDefaultsAndSaveTheRow()
        {
            ClearConfig();
            Host.Launch(typeof(TrakkerAndroid.CommSettingsActivity));
            // With no stored row the boxes show defaults; the last-pull box holds
            // DateTime.MinValue written in the en-US format.
            Assert.Equal("http://192.168.1.152", ((Android.Widget.EditText)Host.Find("CommSettings_txtURLPrimary")).Text);
            Assert.Equal("32325", ((Android.Widget.EditText)Host.Find("CommSettings_txtBLPort")).Text);
            Assert.Equal("1/1/0001 12:00:00 AM", ((Android.Widget.EditText)Host.Find("CommSettings_txtLastPull")).Text);

            Host.TypeText("CommSettings_txtURLPrimary", "http://127.0.0.1");
            Host.TypeText("CommSettings_txtUserName", "admin");
            Host.TypeText("CommSettings_txtPassword", "secret");
            // An unparsable last-pull text does not block the save; the assertions below show it
            // stored as 1 January 2006.
            Host.TypeText("CommSettings_txtLastPull", "not a date");
            // A port that is not a number is refused with a message, and nothing is saved.
            Host.TypeText("CommSettings_txtBLPort", "");
            Host.Click("CommSettings_btnSave");
            Assert.IsType<TrakkerAndroid.CommSettingsActivity>(Host.Top);
            // The toast ends after the colon because the rejected port text was empty; Single also
            // proves this was the only toast shown.
            Assert.Equal("Invalid port: ", Host.Toasts.Single());
            Assert.Empty(Config.Manager.GetDatas());
            Host.TypeText("CommSettings_txtBLPort", "32325");
            Host.Click("CommSettings_btnSave");

            // The settings screen was the only activity, so finishing after a good save leaves
            // none open.
            Assert.Null(Host.Top);
            var row = Config.Manager.GetDatas().Single();
            Assert.Equal("http://127.0.0.1", row.URLMain);
            Assert.Equal("admin", row.UserName);
            Assert.Equal(32325, row.BLWSPort);
            Assert.Equal("BusinessLogicWS.asmx", row.BLWSName);
            Assert.Equal(new DateTime(2006, 1, 1), row.LastPull);

            // The same port as the sync service puts the business logic under JobTrakker/.
            Host.Launch(typeof(TrakkerAndroid.CommSettingsActivity));
            // Reopening shows the stored user name, so the screen loads the saved row rather than
            // defaults; Single below then shows that a second save rewrites that row instead of
            // adding one.
            Assert.Equal("admin", ((Android.Widget.EditText)Host.Find("CommSettings_txtUserName")).Text);
            Host.TypeText("CommSettings_txtBLPort", "32323");
            Host.Click("CommSettings_btnSave");
            row = Config.Manager.GetDatas().Single();
            Assert.Equal("JobTrakker/BusinessLogicWS.asmx", row.BLWSName);
        }
    
        private static void PickDates(string button)
        {
            // The report tests share this range, 10 to 12 January 2020; their expected totals rely
            // on what the fixture's server returns for it.
            Host.Launch(typeof(TrakkerAndroid.ReportQueryActivity));
            Host.SetDate("reportquery_datStart", new DateTime(2020, 1, 10));
            Host.SetDate("reportquery_datEnd", new DateTime(2020, 1, 12));
            Host.Click(button);
        }

        [Fact]
        public void SalesRepTotalsListOneLinePerRepUnderTheTotal()
        {
            PickDates("reporQuery_ReportQuery_btnReport");

            Assert.IsType<TrakkerAndroid.ReportSalesRepTotalsBetweenActivity>(Host.Top);
            var screen = Host.Screen();
            Assert.Contains("Total Sales 1/10/2020 - 1/12/2020 $400.50", screen);
            Assert.Contains(screen, l => l.Contains("Alice Moreno") && l.Contains("$200.50"));
            Assert.Contains(screen, l => l.Contains("Bob Tanner") && l.Contains("$200.00"));
        }

        [Fact]
        public void SalesRepTotalsChartOneBarPerRepUnderTheTotal()
        {
            PickDates("reporQuery_ReportQuery_btnChart");

            Assert.IsType<TrakkerAndroid.ReportChartActivity>(Host.Top);
            var screen = Host.Screen();
            Assert.Contains("Total Sales 1/10/2020 - 1/12/2020 $400.50", screen);
            // Lines are matched by start and end because the chart pads legends and bars between
            // them; both captions read 200 while the total above keeps its cents.
            Assert.Contains(screen, l => l.StartsWith("Alice Moreno") && l.Contains("#") && l.EndsWith(" 200"));
            Assert.Contains(screen, l => l.StartsWith("Bob Tanner") && l.EndsWith(" 200"));
        }

        [Fact]
        public void ReportsAndSyncShowAMessageWhileTheServerIsDown()
        {
            c_fixture.WhileServerDown(() =>
            {
                PickDates("reporQuery_ReportQuery_btnReport");
                Assert.DoesNotContain(Host.Screen(), l => l.StartsWith("Total Sales"));
                Assert.StartsWith("Report failed: ", Host.Toasts.Single());

                Host.Launch(typeof(TrakkerAndroid.MainActivity));
                Host.Click("main_btnSyncNow");
                // Toasts are not cleared between the report and the sync, so the sync message is
                // read with Last, behind the report's toast.
                Assert.StartsWith("Sync failed: ", Host.Toasts.Last());
            });
        }

        [Fact]
        public void MainMenuSyncsAndOpensTheCustomersGridAndDetail()
        {
            Host.Launch(Host.Launchers(typeof(TrakkerAndroid.Resource).Assembly).Single(t => t.Name == "MainActivity"));
            Assert.IsType<TrakkerAndroid.MainActivity>(Host.Top);
            Host.Click("main_btnSyncNow");

            Host.Click("main_btnCustomers");
            Assert.Equal("h_Customers", Host.Top.Title);
            Assert.Contains(Host.Screen(), l => l.StartsWith("[Bayside Bakery]") && l.Contains("B200") && l.Contains("Tom Reed"));

            // Clicking by label reaches the customer's row button, since Host matches buttons by
            // their text before other views.
            Host.Click("Bayside Bakery");
            Assert.Equal("h_CustomerDetail", Host.Top.Title);
            Assert.Contains("Bayside Bakery", Host.Screen());

            Host.Back();
            Host.Back();
            Host.Click("main_btnReports");
            Assert.IsType<TrakkerAndroid.ReportsActivity>(Host.Top);
            Host.Back();
            Host.Click("main_btnMaintenance");
            Assert.IsType<TrakkerAndroid.CommSettingsActivity>(Host.Top);

            // A grid form with no FormGridSettings rows opens with no grid rows.
            var grid = LocalRows.Save(DataControl.Settings.FormGrid.Manager.SaveData, new DataControl.Settings.FormGrid.Data { Form = "h_NoFields", tableName = "Customers" });
            try
            {
                Host.Launch(new Android.Content.Intent(null, typeof(TrakkerAndroid.TabGridActivity)).PutExtra("FormName", "h_NoFields"));
                Assert.Equal("h_NoFields", Host.Top.Title);
            }
            finally
            {
                // The finally deletes the added FormGrid row even when the assertion fails, so
                // later tests do not see the h_NoFields form.
                DataControl.Settings.FormGrid.Manager.DeleteData(grid);
            }
        }
    }
}
