/*
 * Selects each of the two stations found by a search and checks how the tab pages are filled,
 * which fields exist for each device type, and that edits on the pages write into the session's
 * settings. The Stations fixture starts both devices once for the class and stops them in Dispose.
 * The constructor searches only when fewer than two devices are listed, so the tests share one
 * search.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using device;
using websocket_sharp_server;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Both stations, found once for the tests of this class.
    /// </summary>
    public class Stations : IDisposable
    {
        /// <summary>
        /// Built from the data files by the field initializers; the constructor then starts both.
        /// </summary>
        public Device Indoor = new Device(App.Data("indoor.json"));
        public Device Outdoor = new Device(App.Data("outdoor.json"));
        public Stations() { Indoor.Start(); Outdoor.Start(); }
        public void Dispose() { Indoor.Stop(); Outdoor.Stop(); }
    }

    [Collection("app")]
    public class SelectTests : IClassFixture<Stations>
    {
        readonly App app;
        public SelectTests(App app, Stations stations)
        {
            this.app = app;
            // xUnit builds this class for each test, so the check runs before every test and
            // repeats the search only when entries have gone.
            if (app.Listed().Length < 2)
                app.Search(2);
        }

        const string indoor = "IVW5410-0140:100234", outdoor = "ASI1234-0000:200118";

        Control Shown(TabPage page, string member) { return app.Shown(page, member); }
        /// <summary>
        /// Text and Slider find the shown control for the member and read its value on the UI
        /// thread.
        /// </summary>
        string Text(TabPage page, string member) { var c = Shown(page, member); return app.Ui(() => c.Text); }
        int Slider(TabPage page, string member) { var c = (TrackBar)Shown(page, member); return app.Ui(() => c.Value); }
        /// <summary>
        /// Names of the pages currently in the tab control, used to see which tabs a device gets.
        /// </summary>
        string[] Pages() { return app.Ui(() => app.Form.TabControl1.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray()); }

        [Fact]
        public void TheIndoorStationFillsEveryPage()
        {
            // Outdoor is selected before indoor, so values left over from the other station would
            // show in the asserts.
            app.Select(outdoor);
            app.Select(indoor);
            var form = app.Form;
            Assert.True(app.Ui(() => form.TabControl1.Visible));
            Assert.Equal("Building A", Text(form.TabGeneral, "systemName"));
            Assert.Equal("Indoor station flat 1", Text(form.TabGeneral, "deviceLabel"));
            // The Top comparison requires systemName to lie below deviceLabel on the General page.
            Assert.True(app.Ui(() => app.Bound(form.TabGeneral, "systemName").Top > app.Bound(form.TabGeneral, "deviceLabel").Top));
            Assert.NotNull(app.Bound(form.TabGeneral, "ambientLightLevel"));
            // Bound gives null for a member without a control. httpControl is bound only for the
            // outdoor station.
            Assert.Null(app.Bound(form.TabGeneral, "httpControl"));
            Assert.Equal(60, Slider(form.TabAudio, "speakerVolume"));
            Assert.Equal(70, Slider(form.TabAudio, "ringtoneVolume"));
            Assert.NotNull(app.Bound(form.TabAudio, "call"));
            Assert.Null(app.Bound(form.TabAudio, "microphoneAgcMaxGain"));
            Assert.Equal("flat1", Text(form.TabSipAccount, "userId"));
            Assert.Equal("indoor-flat1", Text(form.TabNetwork, "hostname"));
            Assert.Equal("192.168.1.50", Text(form.TabNetwork, "ipAddr"));
            var video = app.Field<TabPage>("TabVideo");
            Assert.Contains("TabVideo", Pages());
            Assert.Equal(50, Slider(video, "contrast"));
            Assert.Equal("pool.ntp.org", Text(video, "server"));
            var group = app.Ui(() => form.TabControl1.TabPages["ButtonGroup_0"]);
            // The function combo's SelectedValue is the function key "call", not its shown text.
            Assert.Equal("call", app.Ui(() => ((ComboBox)Shown(group, "myfunction")).SelectedValue));
        }

        [Fact]
        public void TheOutdoorStationShowsItsOwnValuesWithoutVideo()
        {
            app.Select(indoor);
            var session = app.Select(outdoor);
            var form = app.Form;
            Assert.Equal("Outdoor station front door", Text(form.TabGeneral, "deviceLabel"));
            Assert.NotNull(app.Bound(form.TabGeneral, "httpControl"));
            Assert.Equal(75, Slider(form.TabAudio, "speakerVolume"));
            Assert.Null(app.Bound(form.TabAudio, "ringtoneVolume"));
            Assert.Equal("frontdoor", Text(form.TabSipAccount, "userId"));
            // The outdoor station gets no video tab and no second button group.
            Assert.DoesNotContain("TabVideo", Pages());
            Assert.DoesNotContain("ButtonGroup_1", Pages());
            // The type field is compared as a short with the enum value.
            Assert.Equal((short)myEnums.devicetyps.device, session.myIpDevice.typ);
        }

        [Fact]
        public void ValuesChangedOnThePagesChangeTheDevice()
        {
            var session = app.Select(indoor);
            var systemName = Shown(app.Form.TabGeneral, "systemName");
            app.Ui(() => systemName.Text = "Building B");
            Assert.Equal("Building B", session.myIpDevice.settings.general.systemName);

            // a button switched to an HTTP request shows the field, and its text is kept
            var group = app.Ui(() => app.Form.TabControl1.TabPages["ButtonGroup_0"]);
            app.Ui(() => app.Form.TabControl1.SelectedTab = group);
            var function = (ComboBox)app.Bound(group, "myfunction");
            var http = app.Bound(group, "httpString");
            // ValidateChildren pushes the combo's new value into the bound button object.
            app.Ui(() => { function.SelectedValue = "httpRequest"; app.Form.ValidateChildren(); });
            // Switching to another tab and back lets the page show the httpString field for the
            // new function.
            app.Ui(() => { app.Form.TabControl1.SelectedTab = app.Form.TabGeneral; app.Form.TabControl1.SelectedTab = group; });
            Assert.True(app.Ui(() => http.Visible));
            app.Ui(() => { http.Text = "http://localhost/light"; app.Form.ValidateChildren(); });
            var button = session.myIpDevice.settings.buttonGroup["_0"].buttons[0][0];
            // The typed text must now be in the first button of group "_0".
            Assert.Equal("http://localhost/light", button.httpString);
        }
    }
}
