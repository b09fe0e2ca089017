/*
 * Checks expert mode: a panel that sends raw GET and PUT requests for device resources and shows
 * answers in the monitor text box, plus the resource list kept in user settings. Form1.expertModus
 * is a static flag. The first test sets it and resets it in finally, together with the menu item,
 * so later tests see the normal form.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using websocket_sharp_server;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class ExpertTests
    {
        readonly App app;
        public ExpertTests(App app) { this.app = app; }

        /// <summary>
        /// GET answers arrive as JSON text in tbEmpfangen, which this reads on the UI thread.
        /// </summary>
        string Monitor() { return app.Ui(() => app.Form.tbEmpfangen.Text); }

        /// <summary>
        /// The resource and id are set in the same UI call as the click, so the button acts on
        /// them.
        /// </summary>
        void Request(Button button, string resource, string id = "")
        {
            app.Ui(() => { app.Form.lbResource.SelectedItem = resource; app.Form.tb_id.Text = id; button.PerformClick(); });
        }

        [Fact]
        public void RawRequestsShowAndChangeTheDevicesResources()
        {
            var item = app.Field<ToolStripMenuItem>("expertModeToolStripMenuItem");
            // Before expertModus is set, the menu item is not available.
            Assert.False(app.Ui(() => item.Available));
            Form1.expertModus = true;
            try
            {
                app.WithIndoor((device, session) =>
                {
                    // With expertModus on, microphoneAgcMaxGain is shown, a member SelectTests
                    // finds unbound in normal mode.
                    Assert.NotNull(app.Shown(app.Form.TabAudio, "microphoneAgcMaxGain"));
                    app.Ui(() => item.Checked = true);
                    Assert.True(app.Ui(() => app.Field<Panel>("panelExpert").Visible));
                    Request(app.Form.bGet, "/settings/general");
                    App.WaitFor(() => Monitor().Contains("\"systemName\": \"Building A\""));
                    // The received text is edited in place and sent back by PUT. The wait covers
                    // the asynchronous answer until the device holds "Building C".
                    app.Ui(() => app.Form.tbEmpfangen.Text = Monitor().Replace("Building A", "Building C"));
                    Request(app.Form.bPut, "/settings/general");
                    App.WaitFor(() => (string)device.Get("/settings/general/systemName") == "Building C");
                    Request(app.Form.bGet, "/settings/general");
                    App.WaitFor(() => Monitor().Contains("\"systemName\": \"Building C\""));
                    Request(app.Form.bGet, "/settings/buttonGroups", "_0");
                    App.WaitFor(() => Monitor().Contains("\"activationTime\": 5"));
                });
            }
            finally
            {
                app.Ui(() => item.Checked = false);
                Form1.expertModus = false;
            }
        }

        [Fact]
        public void AnAddedResourceIsKeptAtClose()
        {
            var item = app.Field<ToolStripMenuItem>("expertModeToolStripMenuItem");
            app.Ui(() => item.Checked = true);
            var input = app.Open(app.Field<Button>("bAdd"));
            app.Ui(() => App.All(input).OfType<TextBox>().First().Text = "/settings/added");
            app.Answer(input, DialogResult.OK);
            Assert.Contains("/settings/added", app.Ui(() => app.Form.lbResource.Items.Cast<string>().ToArray()));
            // Form1_FormClosed is private. Calling it with a null sender and args runs its save
            // without closing the shared form, and Reload then reads what it saved.
            app.Ui(() => typeof(Form1).GetMethod("Form1_FormClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Form, new object[] { null, null }));
            var settings = websocket_sharp_server.Properties.Settings.Default;
            settings.Reload();
            Assert.Contains("/settings/added", settings.ResourcenListe.Cast<string>());
            // The added entry is removed from the list box and expert mode is unchecked again.
            app.Ui(() => { app.Form.lbResource.Items.Remove("/settings/added"); item.Checked = false; });
        }
    }
}
