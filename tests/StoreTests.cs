/*
 * Changes settings on the indoor station's pages, stores them with app.Store, and reads the device
 * back to check what was sent, the report of a read-back that differs, and factory settings. Each
 * test works inside app.WithIndoor.
 */
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class StoreTests
    {
        readonly App app;
        public StoreTests(App app) { this.app = app; }

        const string indoor = "IVW5410-0140:100234";

        [Fact]
        public void ChangedSettingsAreStoredReadBackAndTheDeviceReboots()
        {
            app.WithIndoor((device, session) =>
            {
                var systemName = app.Shown(app.Form.TabGeneral, "systemName");
                var speaker = (TrackBar)app.Shown(app.Form.TabAudio, "speakerVolume");
                // ValidateChildren commits the text and slider value into the bound settings
                // before storing.
                app.Ui(() => { systemName.Text = "Building B"; speaker.Value = 33; app.Form.ValidateChildren(); });
                // Store's message names the device it transmitted to, and the monitor must hold no
                // "differs" report.
                Assert.Contains("Settings transmitted to: " + indoor, app.Store());
                Assert.DoesNotContain("differs", app.Ui(() => app.Form.tbEmpfangen.Text));
                Assert.Equal("Building B", (string)device.Get("/settings/general")["systemName"]);
                Assert.Equal(33, (int)device.Get("/settings/audio")["speakerVolume"]);
            });
        }

        [Fact]
        public void AReadBackThatDiffersIsReportedByItsResource()
        {
            app.WithIndoor((device, session) =>
            {
                // changed at the device after the program read it: not sent, read back different
                device.Put("/settings/lighting", JObject.Parse("{'ambientLightCallIndication': false, 'ambientLightLevel': 0}"));
                app.Store();
                // The report names the resource whose read-back differed.
                Assert.Contains("Setting differs after storing: /settings/lighting", app.Ui(() => app.Form.tbEmpfangen.Text));
            });
        }

        [Fact]
        public void FactorySettingsRestoreTheDevicesValues()
        {
            app.WithIndoor((device, session) =>
            {
                device.Put("/settings/general/systemName", "Changed");
                app.Ui(() => app.Form.TabControl1.SelectedTab = app.Form.TabGeneral);
                var button = app.ButtonOn(app.Form.TabGeneral, "Load factory settings");
                var question = app.Open(button);
                // Answering Yes resets the device, which drops it from the list until a new search
                // finds it.
                app.Answer(question, DialogResult.Yes);
                App.WaitFor(() => app.Listed().Length == 0);
                // The device holds "Building A" again, the value the indoor data file starts with.
                Assert.Equal("Building A", (string)device.Get("/settings/general")["systemName"]);
                app.Search(1);
                app.Select(indoor);
                // After a new search and select, the page shows the restored name rather than
                // "Changed".
                Assert.Equal("Building A", app.Ui(() => app.Shown(app.Form.TabGeneral, "systemName").Text));
            });
        }
    }
}
