// The program as it runs: Form1.DefaultInstance on a UI thread of its own, shared by all tests,
// with helpers that act on the UI thread, wait for a condition and answer open dialogs.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using websocket_sharp_server;
using Xunit;

namespace Tests
{
    public class App : IDisposable
    {
        public Form1 Form;
        public static string Data(string file) { return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file); }

        public App()
        {
            var settings = websocket_sharp_server.Properties.Settings.Default;
            settings.ChooseOnStart = false;
            settings.Language = "English";
            settings.update = false;
            settings.oldDevices = false;
            settings.Save();
            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                Form = Form1.DefaultInstance;
                Form.Shown += delegate { ready.Set(); };
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ready.WaitOne(60000), "main window shown");
        }

        public T Ui<T>(Func<T> f) { return (T)Form.Invoke(f); }
        public void Ui(Action a) { Form.Invoke(a); }

        public T Field<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Form);
        }

        public static void WaitFor(Func<bool> condition, int ms = 20000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not met");
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The dialog that opens over the main window (and over) within ms, or null.
        /// </summary>
        public Form Dialog(int ms = 20000, Form over = null)
        {
            Form dialog = null;
            try { WaitFor(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Form && f != over && f.Visible))) != null, ms); }
            catch (TimeoutException) { }
            return dialog;
        }

        /// <summary>
        /// The texts of a dialog's controls, joined.
        /// </summary>
        public string Texts(Form dialog)
        {
            // Mono's message box draws its text itself and keeps it in a field
            var message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return Ui(() => (message == null ? "" : message.GetValue(dialog) + "|") + string.Join("|", dialog.Controls.Cast<Control>().Select(c => c.Text)));
        }

        /// <summary>
        /// Closes a dialog with result; a message box through its button of that result.
        /// </summary>
        public void Answer(Form dialog, DialogResult result)
        {
            Ui(() =>
            {
                var button = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == result);
                if (button != null) button.PerformClick(); else { dialog.DialogResult = result; dialog.Close(); }
            });
            WaitFor(() => Ui(() => !dialog.Visible));
        }

        /// <summary>
        /// Stops the timer of the last search, so that its report comes in no later test.
        /// </summary>
        public void EndSearch()
        {
            Ui(() => Field<System.Timers.Timer>("checkDevices").Stop());
        }

        public string[] Listed() { return Ui(() => Form.lb_devices.Items.Cast<object>().Select(i => i.ToString()).ToArray()); }

        /// <summary>
        /// Presses Search devices and waits until count devices are listed.
        /// </summary>
        public void Search(int count)
        {
            Ui(() => Form.bDiscovery.PerformClick());
            WaitFor(() => Listed().Length == count);
            EndSearch();
        }

        /// <summary>
        /// Selects the listed device name and waits until its general page is read.
        /// </summary>
        public Form1.Laputa Select(string name)
        {
            Ui(() => Form.lb_devices.SelectedIndex = Array.IndexOf(Listed(), name));
            var session = Ui(() => Form.selectedSession());
            var device = session.myIpDevice;
            WaitFor(() => session.getAll && Ui(() => Form.bSpeichern.Enabled) && device.maintenance.deviceInfo.buttonGroups
                .All(g => Ui(() => Form.TabControl1.TabPages.ContainsKey("ButtonGroup" + g.id))));
            return session;
        }

        /// <summary>
        /// The control under root that is bound to member, or null.
        /// </summary>
        public Control Bound(Control root, string member)
        {
            return Ui(() => All(root).FirstOrDefault(c => c.DataBindings.Cast<Binding>().Any(b => b.BindingMemberInfo.BindingMember == member)));
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        /// Starts a stand-in device, finds it and selects it.
        /// </summary>
        public Form1.Laputa Found(device.Device device, string name)
        {
            device.Start();
            Search(Listed().Length + 1);
            return Select(name);
        }

        /// <summary>
        /// Runs job on a stand-in indoor station, found and selected; stops the station after.
        /// </summary>
        public void WithIndoor(Action<device.Device, Form1.Laputa> job)
        {
            var station = new device.Device(Data("indoor.json"));
            try { job(station, Found(station, "IVW5410-0140:100234")); }
            finally { station.Stop(); }
            WaitFor(() => Listed().Length == 0);
        }

        /// <summary>
        /// Shows page and gives its control bound to member (a page's bindings work once shown).
        /// </summary>
        public Control Shown(TabPage page, string member)
        {
            Ui(() => { Form.TabControl1.SelectedTab = page; Application.DoEvents(); });
            return Bound(page, member);
        }

        public Button ButtonOn(Control page, string text)
        {
            return Ui(() => All(page).OfType<Button>().First(b => b.Text == text));
        }

        /// <summary>
        /// Presses Store to device and confirms the report; the device reboots and leaves the list.
        /// </summary>
        public string Store()
        {
            Ui(() => Form.bSpeichern.PerformClick());
            var report = Dialog();
            Assert.NotNull(report);
            var text = Texts(report);
            Answer(report, DialogResult.OK);
            App.WaitFor(() => Listed().Length == 0);
            return text;
        }

        /// <summary>
        /// Clicks a button whose click opens a dialog, and gives the dialog.
        /// </summary>
        public Form Open(Button button)
        {
            Ui(() => Form.BeginInvoke(new MethodInvoker(button.PerformClick)));
            return Dialog();
        }

        public void Dispose()
        {
            Ui(() => Form.Close());
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<App> { }
}
