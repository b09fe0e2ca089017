using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class UpdateTests
    {
        readonly App app;
        public UpdateTests(App app) { this.app = app; }

        static readonly string updates = Path.GetFullPath(App.Data("../../../../stubs/updates"));

        /// <summary>
        /// The stand-in update server on folder, as the README starts it.
        /// </summary>
        Process Serve(string folder)
        {
            var server = Process.Start(new ProcessStartInfo("python3", "-m http.server 8765 --bind 127.0.0.1 --directory " + folder) { UseShellExecute = false, RedirectStandardError = true });
            App.WaitFor(() => { try { new System.Net.WebClient().DownloadString("http://127.0.0.1:8765/"); return true; } catch (System.Net.WebException) { return false; } });
            return server;
        }

        /// <summary>
        /// Runs the update check of the start; gives the dialog it opens, or null.
        /// </summary>
        Form Check(int ms = 20000)
        {
            websocket_sharp_server.Properties.Settings.Default.updateServer = "http://127.0.0.1:8765/";
            var check = typeof(websocket_sharp_server.Form1).GetMethod("checkForUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
            app.Ui(() => app.Form.BeginInvoke(new MethodInvoker(() => check.Invoke(app.Form, null))));
            return app.Dialog(ms);
        }

        string Label(Form dialog, string name) { return app.Ui(() => dialog.Controls[name].Text); }

        [Fact]
        public void ANewerVersionIsOfferedAndNoOtherIs()
        {
            Assert.Null(Check(3000));
            var server = Serve(updates);
            try
            {
                var dialog = Check();
                Assert.Equal("9.9.0", Label(dialog, "l_aktVersion"));
                Assert.Equal("1.0.0", Label(dialog, "l_instVersion"));
                app.Ui(() => ((Button)dialog.Controls["b_spaeter"]).PerformClick());
                App.WaitFor(() => app.Ui(() => !dialog.Visible));
            }
            finally { server.Kill(); }
            var same = Path.Combine(Path.GetTempPath(), "same-version");
            Directory.CreateDirectory(same);
            File.WriteAllText(Path.Combine(same, "version.txt"), "1.0.0\nsetup.exe\n");
            server = Serve(same);
            try { Assert.Null(Check(3000)); }
            finally { server.Kill(); }
        }

        [Fact]
        public void UpdateNowDownloadsTheNewVersion()
        {
            var file = Path.Combine(Path.GetTempPath(), "websocket_sharp_server_setup_9.9.0.exe");
            File.Delete(file);
            var server = Serve(updates);
            try
            {
                var dialog = Check();
                app.Ui(() => ((Button)dialog.Controls["b_update"]).PerformClick());
                var completed = app.Dialog(20000, dialog);
                Assert.Contains("Download completed", app.Texts(completed));
                Assert.Equal("100%", Label(dialog, "labelPerc"));
                app.Answer(completed, DialogResult.OK);
                App.WaitFor(() => app.Ui(() => !dialog.Visible));
                Assert.Equal(new FileInfo(Path.Combine(updates, "websocket_sharp_server_setup_9.9.0.exe")).Length, new FileInfo(file).Length);
            }
            finally { server.Kill(); }
        }

        [Fact]
        public void AFailedDownloadIsReportedAndNotRun()
        {
            var missing = Path.Combine(Path.GetTempPath(), "missing-download");
            Directory.CreateDirectory(missing);
            File.WriteAllText(Path.Combine(missing, "version.txt"), "9.9.0\nsetup_missing.exe\n");
            var server = Serve(missing);
            try
            {
                var dialog = Check();
                app.Ui(() => ((Button)dialog.Controls["b_update"]).PerformClick());
                var report = app.Dialog(20000, dialog);
                Assert.Contains("404", app.Texts(report));
                Assert.DoesNotContain("Download completed", app.Texts(report));
                app.Answer(report, DialogResult.OK);
                App.WaitFor(() => app.Ui(() => !dialog.Visible));
            }
            finally { server.Kill(); }
        }
    }
}
