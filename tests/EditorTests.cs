/*
 * Drives the main form's editor dialogs for the indoor station and checks that choices made there
 * reach the session's settings and, after storing, the device itself. Each test runs inside
 * app.WithIndoor, which hands over the device and the session. Pick and Group act on the UI thread
 * through app.Ui before a dialog is answered. The classes share the "app" xUnit collection, so
 * they run one after another against one form.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class EditorTests
    {
        readonly App app;
        public EditorTests(App app) { this.app = app; }

        /// <summary>
        /// Checks exactly the contacts named in a contact dialog and answers it.
        /// </summary>
        void Pick(Form dialog, DialogResult result, params string[] names)
        {
            // The list is set on the UI thread. The dialog must hold exactly one CheckedListBox
            // directly in its Controls, or Single throws. Each item is checked only when its text
            // is among names, so items that are not named are unchecked.
            app.Ui(() =>
            {
                var list = dialog.Controls.OfType<CheckedListBox>().Single();
                for (int i = 0; i < list.Items.Count; i++)
                    list.SetItemChecked(i, names.Contains(list.Items[i].ToString()));
            });
            app.Answer(dialog, result);
        }

        TabPage Group(string id)
        {
            // Pages are looked up by the name "ButtonGroup" plus the id, e.g. "ButtonGroup_0" for
            // id "_0". DoEvents handles the messages the selection queued before the caller
            // searches the page.
            var page = app.Ui(() => app.Form.TabControl1.TabPages["ButtonGroup" + id]);
            app.Ui(() => { app.Form.TabControl1.SelectedTab = page; Application.DoEvents(); });
            return page;
        }

        [Fact]
        public void ACallButtonGetsTheContactsPicked()
        {
            app.WithIndoor((device, session) =>
            {
                var select = app.ButtonOn(Group("_0"), "Select contacts");
                // Cancel must leave the button's contacts as they were, here only "_0", so the
                // "Garage" pick is discarded.
                Pick(app.Open(select), DialogResult.Cancel, "Garage");
                var button = session.myIpDevice.settings.buttonGroup["_0"].buttons[0][0];
                Assert.Equal(new[] { "_0" }, button.sipContactIds);
                // "Front door" and "Flat 2" come back as "_0" and "_2", while "Garage" alone
                // becomes "_1" in the ringtone test.
                Pick(app.Open(select), DialogResult.OK, "Front door", "Flat 2");
                Assert.Equal(new[] { "_0", "_2" }, button.sipContactIds);
                // The device is read only after Store has sent the change, at buttons[0][0] of
                // group "_0".
                app.Store();
                Assert.Equal(new[] { "_0", "_2" }, device.Get("/settings/buttonGroups/_0/buttons")[0][0]["sipContactIds"].ToObject<string[]>());
            });
        }

        [Fact]
        public void AButtonOfAnotherFunctionReadBackFromJsonHasNoContacts()
        {
            // A button whose function is "dtmfTone" is round-tripped through Newtonsoft.Json, and
            // its sipContactString must read back as an empty string.
            var button = new websocket_sharp_server.ipDevice.mySettings.mybuttonGroup.mybutton { myfunction = "dtmfTone" };
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(button);
            Assert.Equal("", Newtonsoft.Json.JsonConvert.DeserializeObject<websocket_sharp_server.ipDevice.mySettings.mybuttonGroup.mybutton>(json).sipContactString);
        }

        [Fact]
        public void ARingtoneGroupGetsTheContactsPicked()
        {
            app.WithIndoor((device, session) =>
            {
                // The audio tab is selected first. The Edit button is the first control with that
                // text among all of the tab's controls.
                app.Ui(() => app.Form.TabControl1.SelectedTab = app.Form.TabAudio);
                var edit = app.Ui(() => App.All(app.Form.TabAudio).OfType<Button>().First(b => b.Text == "Edit"));
                Pick(app.Open(edit), DialogResult.OK, "Garage");
                app.Store();
                Assert.Equal(new[] { "_1" }, device.Get("/settings/sipContactGroups/_0/sipContactIds").ToObject<string[]>());
            });
        }

        [Fact]
        public void ACameraIsConfigured()
        {
            app.WithIndoor((device, session) =>
            {
                var video = app.Field<TabPage>("TabVideo");
                app.Ui(() => app.Form.TabControl1.SelectedTab = video);
                var dialog = app.Open(app.ButtonOn(video, "Configure camera"));
                app.Ui(() =>
                {
                    // The camera object is edited directly through the grid's SelectedObject, and
                    // OK then keeps it.
                    var grid = App.All(dialog).OfType<PropertyGrid>().First();
                    ((websocket_sharp_server.ipDevice.mySettings.myCameras)grid.SelectedObject).description = "Entrance";
                });
                app.Answer(dialog, DialogResult.OK);
                app.Store();
                Assert.Equal("Entrance", (string)device.Get("/shared/cameras/_0/description"));
                // locationId is not touched, so "front" shows that storing keeps the other camera
                // fields.
                Assert.Equal("front", (string)device.Get("/shared/cameras/_0/locationId"));
            });
        }

        [Fact]
        public void ARightClickOnASliderShowsItsValue()
        {
            app.WithIndoor((device, session) =>
            {
                var speaker = (TrackBar)app.Shown(app.Form.TabAudio, "speakerVolume");
                // OnMouseDown is protected, so it is called by reflection. BeginInvoke posts it,
                // which lets app.Ui return while the dialog it opens is modal, so app.Dialog can
                // then find that dialog.
                app.Ui(() => app.Form.BeginInvoke(new MethodInvoker(() =>
                    typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(speaker, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0) }))));
                var box = app.Dialog();
                // The dialog's text starts with the slider's value 60, the same speaker volume
                // SelectTests reads for the indoor station.
                Assert.StartsWith("60|", app.Texts(box));
                app.Answer(box, DialogResult.OK);
            });
        }
    }
}
