using System.Linq;
using System;
using System.Threading;
using System.Windows.Forms;
using websocket_sharp_server;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly App app;
        public StartTests(App app) { this.app = app; }

        static bool Reachable()
        {
            // Opens a client to the local server, accepts any certificate, and reports whether the
            // socket ended up Open.
            using (var client = new WebSocketSharp.WebSocket("wss://127.0.0.1:9997/"))
            {
                client.SslConfiguration.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                client.Connect();
                return client.ReadyState == WebSocketSharp.WebSocketState.Open;
            }
        }

        [Fact]
        public void StartShowsEnglishTextsAndTheServerIsReachable()
        {
            Assert.Equal("Search devices", app.Ui(() => app.Form.bDiscovery.Text));
            Assert.Equal("Disconnect", app.Ui(() => app.Form.bStart.Text));
            Assert.True(Reachable());
        }

        [Fact]
        public void StopAndStartTheServer()
        {
            // bStart toggles the server, and its text reads "Connect" while the server is stopped.
            app.Ui(() => app.Form.bStart.PerformClick());
            Assert.Equal("Connect", app.Ui(() => app.Form.bStart.Text));
            Assert.False(Reachable());
            app.Ui(() => app.Form.bStart.PerformClick());
            Assert.Equal("Disconnect", app.Ui(() => app.Form.bStart.Text));
            // After restarting, the monitor text begins with the start message.
            Assert.StartsWith("Websocket-Server started", app.Ui(() => app.Form.tbEmpfangen.Text));
            Assert.True(Reachable());
        }

        [Fact]
        public void StartWithGermanTexts()
        {
            var settings = websocket_sharp_server.Properties.Settings.Default;
            // The shared form's server is stopped first so that the new form can start its own on
            // the same port.
            app.Ui(() => app.Form.bStart.PerformClick());
            settings.Language = "German";
            try
            {
                var texts = app.Ui(() =>
                {
                    // A second Form1 is built on the UI thread with Language "German". Its texts
                    // are read after Show, and its server is stopped before Close.
                    var german = new Form1();
                    german.Show();
                    var shown = german.bDiscovery.Text + "|" + german.bStart.Text + "|" + german.TabGeneral.Text;
                    german.bStart.PerformClick();
                    german.Close();
                    return shown;
                });
                // The three texts are joined by "|": search button, start button, General tab.
                Assert.Equal("Geräte suchen|Trennen|Allgemein", texts);
            }
            finally
            {
                settings.Language = "English";
                settings.Save();
                // The static Laputa.myForm is pointed back at the shared form before that form's
                // server is started again.
                Form1.Laputa.myForm = app.Form;
                app.Ui(() => app.Form.bStart.PerformClick());
            }
        }

        [Fact]
        public void TheLanguageDialogOffersTheLanguagesAndStoresTheChoice()
        {
            var settings = websocket_sharp_server.Properties.Settings.Default;
            try
            {
                app.Ui(() =>
                {
                    var dialog = new websocket_sharp_server.Texte.DialogSelectLanguage();
                    // The combo offers exactly "English", then "German".
                    Assert.Equal(new object[] { "English", "German" }, dialog.cbLanguage.Items.Cast<object>());
                    dialog.Show();
                    dialog.cbLanguage.SelectedItem = "German";
                    dialog.bOk.PerformClick();
                    dialog.Close();
                });
                // Reload reads the saved settings, so the assert sees what bOk stored.
                settings.Reload();
                Assert.Equal("German", settings.Language);
            }
            finally
            {
                settings.Language = "English";
                settings.Save();
            }
        }

        [Fact]
        public void MenuItemsToggleAndSaveTheStartSettings()
        {
            var settings = websocket_sharp_server.Properties.Settings.Default;
            var choose = app.Field<ToolStripMenuItem>("chooseOnStartToolStripMenuItem");
            var update = app.Field<ToolStripMenuItem>("checkOnStartToolStripMenuItem");
            // Each click toggles one setting and saves it. The first round must turn both on, and
            // the second round turns both off again.
            app.Ui(() => { choose.PerformClick(); update.PerformClick(); });
            settings.Reload();
            Assert.True(settings.ChooseOnStart);
            Assert.True(settings.update);
            app.Ui(() => { choose.PerformClick(); update.PerformClick(); });
            settings.Reload();
            Assert.False(settings.ChooseOnStart);
            Assert.False(settings.update);
        }
    }
}
