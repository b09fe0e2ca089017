/*
 * Runs the program's update check against a local Python http.server on port 8765 and checks which
 * version is offered, the download, and a failed download. Serve starts the server on a folder and
 * waits until it answers, and each test kills it in finally. Check sets updateServer to that
 * address, posts the private checkForUpdate to the UI thread and waits for the dialog it opens.
 * Offering writes a version.txt into a temp folder.
 */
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

        /// <summary>
        /// The update folder is resolved from the data folder, four levels up, then into
        /// stubs/updates.
        /// </summary>
        static readonly string updates = Path.GetFullPath(App.Data("../../../../stubs/updates"));

        /// <summary>
        /// The stand-in update server on folder, as the README starts it.
        /// </summary>
        Process Serve(string folder)
        {
            var server = Process.Start(new ProcessStartInfo("python3", "-m http.server 8765 --bind 127.0.0.1 --directory " + folder) { UseShellExecute = false, RedirectStandardError = true });
            // Polls a GET of the root page until it succeeds, and treats a WebException as not yet
            // up.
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
            // BeginInvoke posts the check so that app.Ui returns and the dialog it opens can be
            // found while it is shown.
            app.Ui(() => app.Form.BeginInvoke(new MethodInvoker(() => check.Invoke(app.Form, null))));
            return app.Dialog(ms);
        }

        string Label(Form dialog, string name) { return app.Ui(() => dialog.Controls[name].Text); }

        /// <summary>
        /// A folder of the stand-in update server that offers version.txt's text.
        /// </summary>
        static string Offering(string folder, string versionTxt)
        {
            folder = Path.Combine(Path.GetTempPath(), folder);
            Directory.CreateDirectory(folder);
            // The first line holds the version and the second the setup file name, e.g.
            // "1.0.0\nsetup.exe\n".
            File.WriteAllText(Path.Combine(folder, "version.txt"), versionTxt);
            return folder;
        }

        /// <summary>
        /// Presses Update now in the update dialog; gives the report that opens over it.
        /// </summary>
        Form UpdateNow(Form dialog)
        {
            app.Ui(() => ((Button)dialog.Controls["b_update"]).PerformClick());
            // Waits up to 20 s for the report that opens over the update dialog.
            return app.Dialog(20000, dialog);
        }

        [Fact]
        public void ANewerVersionIsOfferedAndNoOtherIs()
        {
            // With no server running, the check opens nothing within 3 s.
            Assert.Null(Check(3000));
            var server = Serve(updates);
            try
            {
                var dialog = Check();
                // The dialog shows the served version 9.9.0 in l_aktVersion and the installed
                // 1.0.0 in l_instVersion.
                Assert.Equal("9.9.0", Label(dialog, "l_aktVersion"));
                Assert.Equal("1.0.0", Label(dialog, "l_instVersion"));
                // b_spaeter closes the dialog without downloading.
                app.Ui(() => ((Button)dialog.Controls["b_spaeter"]).PerformClick());
                App.WaitFor(() => app.Ui(() => !dialog.Visible));
            }
            finally { server.Kill(); }
            // A server that offers 1.0.0, the installed version, must open no dialog.
            server = Serve(Offering("same-version", "1.0.0\nsetup.exe\n"));
            try { Assert.Null(Check(3000)); }
            finally { server.Kill(); }
        }

        [Fact]
        public void UpdateNowDownloadsTheNewVersion()
        {
            var file = Path.Combine(Path.GetTempPath(), "websocket_sharp_server_setup_9.9.0.exe");
            // The old file is deleted first so that the length check sees only this download.
            File.Delete(file);
            var server = Serve(updates);
            try
            {
                var dialog = Check();
                var completed = UpdateNow(dialog);
                Assert.Contains("Download completed", app.Texts(completed));
                // The progress label ends at "100%".
                Assert.Equal("100%", Label(dialog, "labelPerc"));
                app.Answer(completed, DialogResult.OK);
                App.WaitFor(() => app.Ui(() => !dialog.Visible));
                // The file in the temp folder must have the served file's length.
                Assert.Equal(new FileInfo(Path.Combine(updates, "websocket_sharp_server_setup_9.9.0.exe")).Length, new FileInfo(file).Length);
            }
            finally { server.Kill(); }
        }

        [Fact]
        public void AFailedDownloadIsReportedAndNotRun()
        {
            // version.txt names setup_missing.exe, which is not in the folder, so the server
            // answers 404.
            var server = Serve(Offering("missing-download", "9.9.0\nsetup_missing.exe\n"));
            try
            {
                var dialog = Check();
                var report = UpdateNow(dialog);
                // The report shows the 404 and not the completion text.
                Assert.Contains("404", app.Texts(report));
                Assert.DoesNotContain("Download completed", app.Texts(report));
                app.Answer(report, DialogResult.OK);
                App.WaitFor(() => app.Ui(() => !dialog.Visible));
            }
            finally { server.Kill(); }
        }
    }
}
