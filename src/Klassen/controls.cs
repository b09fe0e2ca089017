/*
 * Small controls and windows that the pages and Form1 use: the IPv4 text box, the progress
 * window of the firmware update and the progress dialog type.
 */
using System.Windows.Forms;

namespace websocket_sharp_server
{
    /// <summary>
    /// A text box for an IPv4 address: digits and dots only, at most 15 characters.
    /// </summary>
    public class ipbox : TextBox
    {
        public ipbox()
        {
            MaxLength = 15;
            Width = 120;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = !(char.IsDigit(e.KeyChar) || e.KeyChar == '.' || char.IsControl(e.KeyChar));
            base.OnKeyPress(e);
        }
    }

    /// <summary>
    /// The monitor window: a progress bar, the session it works on and, for raw requests, an
    /// expert check box and the buttons Execute and Clear.
    /// </summary>
    public class mymonitor : Form
    {
        public CheckBox chkExpert = new CheckBox { Text = "Expert", Left = 10, Top = 45, AutoSize = true };
        public Button btnExecute = new Button { Text = "Execute", Left = 120, Top = 42 };
        public Button btnClear = new Button { Text = "Clear", Left = 210, Top = 42 };
        public ProgressBar progBar = new ProgressBar { Left = 10, Top = 12, Width = 300 };
        public Form1.Laputa myClient;

        public mymonitor()
        {
            ClientSize = new System.Drawing.Size(430, 80);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { progBar, chkExpert, btnExecute, btnClear });
        }
    }

    public class dialogFortschritt : Form
    {
    }
}
