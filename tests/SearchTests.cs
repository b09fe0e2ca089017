/*
 * Runs device searches with simulated stations from the data files and checks the found list, the
 * "No devices were found." report and the search through the second, older server. Each test stops
 * its stations in finally and waits for the list to empty, so the next test starts with nothing
 * listed. Search, Listed and EndSearch act on the shared form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using device;
using websocket_sharp_server;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class SearchTests
    {
        readonly App app;
        public SearchTests(App app) { this.app = app; }

        [Fact]
        public void RegisteredDevicesAreListedAndLeaveWhenTheyDisconnect()
        {
            var indoor = new Device(App.Data("indoor.json"));
            var outdoor = new Device(App.Data("outdoor.json"));
            indoor.Start();
            outdoor.Start();
            try
            {
                // Search(2) waits for two listed entries. Each entry reads model, a colon, then
                // serial.
                app.Search(2);
                Assert.Contains("IVW5410-0140:100234", app.Listed());
                Assert.Contains("ASI1234-0000:200118", app.Listed());
                // Stopping one station removes its entry and leaves only the indoor one.
                outdoor.Stop();
                App.WaitFor(() => app.Listed().Length == 1);
                Assert.Equal(new[] { "IVW5410-0140:100234" }, app.Listed());
            }
            finally
            {
                app.EndSearch();
                indoor.Stop();
                outdoor.Stop();
            }
            App.WaitFor(() => app.Listed().Length == 0);
        }

        [Fact]
        public void NothingFoundIsReportedAfter15Seconds()
        {
            app.Ui(() => app.Form.bDiscovery.PerformClick());
            // The search button is disabled while a search runs and enabled again once its report
            // is answered.
            Assert.False(app.Ui(() => app.Form.bDiscovery.Enabled));
            // The report is waited for up to 25000 ms, which leaves margin beyond the 15 seconds
            // the test name states.
            var dialog = app.Dialog(25000);
            Assert.NotNull(dialog);
            Assert.Contains("No devices were found.", app.Texts(dialog));
            app.Answer(dialog, DialogResult.OK);
            Assert.True(app.Ui(() => app.Form.bDiscovery.Enabled));
        }

        [Fact]
        public void EachOfTwoSearchesReportsOnce()
        {
            var station = new Device(App.Data("indoor.json"));
            station.Start();
            try
            {
                app.Ui(() => app.Form.bDiscovery.PerformClick());
                App.WaitFor(() => app.Listed().Length == 1 && app.Ui(() => app.Form.bDiscovery.Enabled));
                // 5 s apart, so that each report is answered before the next one opens
                System.Threading.Thread.Sleep(5000);
                app.Ui(() => app.Form.bDiscovery.PerformClick());
            }
            finally { station.Stop(); }
            // Both reports must have opened by this deadline, 17 s after the second search
            // started.
            var bothReported = DateTime.Now.AddSeconds(17);
            App.WaitFor(() => app.Listed().Length == 0);
            int reports = 0;
            // Each wait is the time left until the deadline, clamped at 0 once it has passed, and
            // each dialog found counts as one report.
            for (Form dialog; (dialog = app.Dialog((int)Math.Max(0, (bothReported - DateTime.Now).TotalMilliseconds))) != null; reports++)
            {
                Assert.Contains("No devices were found.", app.Texts(dialog));
                app.Answer(dialog, DialogResult.OK);
            }
            Assert.Equal(2, reports);
            // No third report may open in the following 16 s.
            Assert.Null(app.Dialog(16000));
        }

        [Fact]
        public void OldDevicesAreFoundThroughTheSecondServer()
        {
            // the old server reads mycert.pfx beside the exe, here the test host
            var pfx = System.IO.Path.Combine(Application.StartupPath, "mycert.pfx");
            // The file is copied only when absent, so an existing one is kept.
            if (!System.IO.File.Exists(pfx))
                System.IO.File.Copy(App.Data("mycert.pfx"), pfx);
            // The second argument, true, starts this station as an old device.
            var old = new Device(App.Data("indoor.json"), true);
            old.Start();
            var checkBox = app.Field<CheckBox>("cb_searchOldDevices");
            try
            {
                app.Ui(() => checkBox.Checked = true);
                // Checking the box writes oldDevices to the settings at once.
                Assert.True(websocket_sharp_server.Properties.Settings.Default.oldDevices);
                // Two clicks stop and restart the server so that it starts with the old-device
                // setting now in force.
                app.Ui(() => app.Form.bStart.PerformClick());
                app.Ui(() => app.Form.bStart.PerformClick());
                app.Search(1);
                Assert.Equal(new[] { "IVW5410-0140:100234" }, app.Listed());
            }
            finally
            {
                app.EndSearch();
                old.Stop();
                // Unchecking returns the setting to off for later tests.
                app.Ui(() => checkBox.Checked = false);
            }
            App.WaitFor(() => app.Listed().Length == 0);
        }
    }
}
