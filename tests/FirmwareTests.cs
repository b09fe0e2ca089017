/*
 * Sends firmware image files to the indoor station through the General tab's file dialog and
 * checks the received length, MD5, progress and the same-version question. Update types a path
 * into the open-file dialog. Image writes random bytes seeded by their length, so one name and
 * length give the same content. The last test reads versions out of file names directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using websocket_sharp_server;
using Xunit;

namespace Tests
{
    [Collection("app")]
    public class FirmwareTests
    {
        readonly App app;
        public FirmwareTests(App app) { this.app = app; }

        /// <summary>
        /// Presses Firmware update on the General tab and opens file in the file dialog.
        /// </summary>
        void Update(string file)
        {
            app.Ui(() => app.Form.TabControl1.SelectedTab = app.Form.TabGeneral);
            var dialog = app.Open(app.ButtonOn(app.Form.TabGeneral, "Firmware update"));
            app.Ui(() =>
            {
                // The file-name box is the ComboBox of exactly that type with DropDown style.
                // Typing the path and pressing Open selects the file.
                var name = App.All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = file;
                App.All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
        }

        static string Image(string name, int length)
        {
            var file = Path.Combine(Path.GetTempPath(), name);
            var bytes = new byte[length];
            // Seeding Random with the length makes the bytes repeatable for each length.
            new Random(length).NextBytes(bytes);
            File.WriteAllBytes(file, bytes);
            return file;
        }

        [Fact]
        public void AnImageIsSentWholeInBlocks()
        {
            app.WithIndoor((device, session) =>
            {
                var file = Image("IVW541_2.5.0.fwu.gz", 3000);
                Update(file);
                // Waits until the device holds all 3000 bytes, the session no longer waits for an
                // acknowledgement, and the monitor window has closed.
                App.WaitFor(() => device.FirmwareLength == 3000 && !session.wait4Quittung && !app.Ui(() => app.Form.monitor.Visible));
                Assert.Equal(app.Form.getMD5Hash(file), device.FirmwareMd5);
                // For a 3000-byte image the progress bar ends at 2.
                Assert.Equal(2, app.Ui(() => app.Form.monitor.progBar.Value));
            });
        }

        [Fact]
        public void TheMainWindowAnswersWhileAnImageIsSent()
        {
            app.WithIndoor((device, session) =>
            {
                Update(Image("IVW541_2.6.0.fwu.gz", 3000000));
                // While a 3,000,000-byte image is sent, app.Ui still returns and sees the monitor
                // visible before the device has all the bytes. The final wait allows 120000 ms.
                App.WaitFor(() => app.Ui(() => app.Form.monitor != null && app.Form.monitor.Visible));
                Assert.NotEqual(3000000, device.FirmwareLength);
                App.WaitFor(() => device.FirmwareLength == 3000000 && !app.Ui(() => app.Form.monitor.Visible), 120000);
            });
        }

        [Fact]
        public void AnImageOfTheRunningVersionAsksFirst()
        {
            app.WithIndoor((device, session) =>
            {
                // The file name carries 2.4.1, which must raise the same-version question. After
                // No, a second passes and the device must have received nothing.
                Update(Image("IVW541_2.4.1.fwu.gz", 1500));
                var question = app.Dialog();
                Assert.Contains("same version", app.Texts(question));
                app.Answer(question, DialogResult.No);
                System.Threading.Thread.Sleep(1000);
                Assert.Equal(0, device.FirmwareLength);
            });
        }

        [Fact]
        public void TheVersionStandsInTheFilesName()
        {
            var session = new Form1.Laputa();
            // The version is the text between the given prefix plus "_" and ".fwu.gz", so
            // "IVW541_2.4.1.fwu.gz" gives "2.4.1". Another prefix, or a name without a version,
            // gives "".
            Assert.Equal("2.4.1", session.SW_Version("IVW541_2.4.1.fwu.gz", "IVW541"));
            Assert.Equal("", session.SW_Version("ASI_2.4.1.fwu.gz", "IVW541"));
            Assert.Equal("", new ipDevice.myfromServer.myfirmwareUpdate().giveFwVersion("/tmp/firmware.fwu.gz"));
        }
    }
}
