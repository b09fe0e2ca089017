/*
 * Shows an update notice with the installed version and, on request, downloads a file from the
 * configured update server into the temp folder, reporting speed, percent and size while it
 * arrives. The update button calls DownloadFile, which hooks ProgressChanged and Completed to a
 * WebClient and starts the shared Stopwatch. ProgressChanged divides received bytes by that
 * stopwatch's elapsed time. Completed resets the stopwatch, reports the outcome, runs the file on
 * success and closes the dialog. Callers must assign myStrings and dateiname before showing the
 * form, since Load and the download read them.
 */
namespace websocket_sharp_server
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Net;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using Microsoft.VisualBasic;
	using websocket_sharp_server.Texte;
	internal class dialog_updateinfo : Form
	{
		private WebClient webClient;
		private IContainer components;
		internal Label l_aktVersion;
		internal Label l_instVersion;
		internal Label l_AktuelleVerison;
		internal Label l_IhreVersion;
		internal Button b_spaeter;
		internal Button b_update;
		internal Label Label1;
		private ProgressBar progressBar;
		private Label labelSpeed;
		private Label labelPerc;
		private Label labelDownloaded;
		/// <summary>
		/// Appended to the update server setting to form the download URL, and also used as the
		/// file name under the temp folder where the file is saved and later run.
		/// </summary>
		public string dateiname
		{
			get;
			set;
		}
		/// <summary>
		/// Source of the localized texts; Load and Completed look up their keys in the
		/// "application" section.
		/// </summary>
		public appStrings myStrings
		{
			get;
			set;
		}
		public void DownloadFile()
		{
			this.webClient = new WebClient();
			WebClient client = this.webClient;
			try
			{
				this.webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(this.Completed);
				this.webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.ProgressChanged);
				try
				{
					this.sw.Start();
					// The URL is a plain concatenation, so the server setting must already end
					// with any separator the path needs. Errors raised while starting the
					// download, such as a malformed Uri, are shown in a message box.
					this.webClient.DownloadFileAsync(new Uri(global::websocket_sharp_server.Properties.Settings.Default.updateServer + this.dateiname), Path.GetTempPath() + this.dateiname);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
			finally
			{
				if (client != null)
				{
					client.Dispose();
				}
			}
		}
		private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// Average speed since the start in KB/s: for example, 2,048,000 bytes after 4 seconds
			// gives 2000 / 4 = "500.00 kb/s".
			this.labelSpeed.Text = string.Format("{0} kb/s", (e.BytesReceived / 1024.0 / this.sw.Elapsed.TotalSeconds).ToString("0.00"));
			this.progressBar.Value = e.ProgressPercentage;
			this.labelPerc.Text = e.ProgressPercentage.ToString() + "%";
			// Converts bytes to MB with two decimals, so 5,242,880 bytes shows as "5.00".
			this.labelDownloaded.Text = string.Format("{0} MB's / {1} MB's", (e.BytesReceived / 1024.0 / 1024.0).ToString("0.00"), (e.TotalBytesToReceive / 1024.0 / 1024.0).ToString("0.00"));
		}
		private void Completed(object sender, AsyncCompletedEventArgs e)
		{
			// Resetting lets a later download measure its speed from zero again.
			this.sw.Reset();
			if (e.Cancelled)
			{
				MessageBox.Show(this.myStrings.giveString("application", "downloadCanceled", false));
			}
			else if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message);
			}
			else
			{
				MessageBox.Show(this.myStrings.giveString("application", "downloadCompleted", false));
				// Starts the downloaded file minimized with focus and returns without waiting for
				// it (Wait is false, timeout is -1).
				Microsoft.VisualBasic.Interaction.Shell(Path.GetTempPath() + this.dateiname, Microsoft.VisualBasic.AppWinStyle.MinimizedFocus, false, -1);
			}
			// Reached on every outcome, so the caller gets OK even after a cancel or an error.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
		private Stopwatch sw = new Stopwatch();
		public dialog_updateinfo()
		{
			this.InitializeComponent();
			// Replaces the designer caption with the assembly title.
			this.Text = this.AssemblyTitle;
		}
		public string AssemblyTitle
		{
			get
			{
				object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (customAttributes.Length > 0)
				{
					AssemblyTitleAttribute assemblyTitleAttribute = (AssemblyTitleAttribute)customAttributes[0];
					if (assemblyTitleAttribute.Title != "")
					{
						return assemblyTitleAttribute.Title;
					}
				}
				// Used when there is no title attribute or its title is empty: the file name of
				// the assembly's CodeBase without its extension.
				return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
			}
		}
		public string AssemblyVersion
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}
		public string AssemblyDescription
		{
			get
			{
				object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (customAttributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyDescriptionAttribute)customAttributes[0]).Description;
			}
		}
		public string AssemblyProduct
		{
			get
			{
				object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (customAttributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyProductAttribute)customAttributes[0]).Product;
			}
		}
		public string AssemblyCopyright
		{
			get
			{
				object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				if (customAttributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCopyrightAttribute)customAttributes[0]).Copyright;
			}
		}
		public string AssemblyCompany
		{
			get
			{
				object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				if (customAttributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCompanyAttribute)customAttributes[0]).Company;
			}
		}
		private void b_update_Click(object sender, EventArgs e)
		{
			this.DownloadFile();
		}
		private void b_spaeter_Click(object sender, EventArgs e)
		{
			// Cancel tells the caller that the update was put off.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
		/// <summary>
		/// Clears the progress labels and fills the static texts from myStrings. l_instVersion
		/// shows the running product version, while l_aktVersion keeps its designer text here.
		/// </summary>
		private void dialog_updateinfo_Load(object sender, EventArgs e)
		{
			this.labelPerc.Text = "";
			this.labelSpeed.Text = "";
			this.labelDownloaded.Text = "";
			this.Label1.Text = this.myStrings.giveString("application", "newerVersion", false);
			this.b_update.Text = this.myStrings.giveString("application", "updateConfigoNow", false);
			this.b_spaeter.Text = this.myStrings.giveString("application", "updateLater", false);
			this.l_instVersion.Text = System.Windows.Forms.Application.ProductVersion;
			this.l_IhreVersion.Text = this.myStrings.giveString("application", "yourVersion", false);
			this.l_AktuelleVerison.Text = this.myStrings.giveString("application", "currentVersion", false);
		}
		/// <summary>
		/// Disposes the designer components container before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout: the progress bar and the speed, percent and size labels sit below the
		/// two buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.l_aktVersion = new Label();
			this.l_instVersion = new Label();
			this.l_AktuelleVerison = new Label();
			this.l_IhreVersion = new Label();
			this.b_spaeter = new Button();
			this.b_update = new Button();
			this.Label1 = new Label();
			this.progressBar = new ProgressBar();
			this.labelSpeed = new Label();
			this.labelPerc = new Label();
			this.labelDownloaded = new Label();
			base.SuspendLayout();
			this.l_aktVersion.AutoSize = true;
			this.l_aktVersion.Location = new Point(167, 76);
			this.l_aktVersion.Name = "l_aktVersion";
			this.l_aktVersion.Size = new Size(55, 13);
			this.l_aktVersion.TabIndex = 13;
			this.l_aktVersion.Text = "irgendwas";
			this.l_instVersion.AutoSize = true;
			this.l_instVersion.Location = new Point(167, 52);
			this.l_instVersion.Name = "l_instVersion";
			this.l_instVersion.Size = new Size(55, 13);
			this.l_instVersion.TabIndex = 12;
			this.l_instVersion.Text = "irgendwas";
			this.l_AktuelleVerison.AutoSize = true;
			this.l_AktuelleVerison.Location = new Point(42, 76);
			this.l_AktuelleVerison.Name = "l_AktuelleVerison";
			this.l_AktuelleVerison.Size = new Size(84, 13);
			this.l_AktuelleVerison.TabIndex = 11;
			this.l_AktuelleVerison.Text = "Aktuelle  Verion:";
			this.l_IhreVersion.AutoSize = true;
			this.l_IhreVersion.Location = new Point(42, 52);
			this.l_IhreVersion.Name = "l_IhreVersion";
			this.l_IhreVersion.Size = new Size(61, 13);
			this.l_IhreVersion.TabIndex = 10;
			this.l_IhreVersion.Text = "Ihre Verion:";
			this.b_spaeter.Location = new Point(213, 111);
			this.b_spaeter.Name = "b_spaeter";
			this.b_spaeter.Size = new Size(150, 23);
			this.b_spaeter.TabIndex = 9;
			this.b_spaeter.Text = "später aktualisieren";
			this.b_spaeter.UseVisualStyleBackColor = true;
			this.b_spaeter.Click += new EventHandler(this.b_spaeter_Click);
			this.b_update.Location = new Point(34, 111);
			this.b_update.Name = "b_update";
			this.b_update.Size = new Size(150, 23);
			this.b_update.TabIndex = 8;
			this.b_update.Text = "Configo aktualisieren";
			this.b_update.UseVisualStyleBackColor = true;
			this.b_update.Click += new EventHandler(this.b_update_Click);
			this.Label1.AutoSize = true;
			this.Label1.Location = new Point(42, 23);
			this.Label1.Name = "Label1";
			this.Label1.Size = new Size(251, 13);
			this.Label1.TabIndex = 7;
			this.Label1.Text = "Es gibt eine neuere Configo Version zum Download!";
			this.progressBar.Location = new Point(34, 150);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(329, 23);
			this.progressBar.TabIndex = 14;
			this.labelSpeed.AutoSize = true;
			this.labelSpeed.Location = new Point(31, 189);
			this.labelSpeed.Name = "labelSpeed";
			this.labelSpeed.Size = new Size(60, 13);
			this.labelSpeed.TabIndex = 15;
			this.labelSpeed.Text = "labelSpeed";
			this.labelPerc.AutoSize = true;
			this.labelPerc.Location = new Point(328, 189);
			this.labelPerc.Name = "labelPerc";
			this.labelPerc.Size = new Size(51, 13);
			this.labelPerc.TabIndex = 16;
			this.labelPerc.Text = "labelPerc";
			this.labelDownloaded.AutoSize = true;
			this.labelDownloaded.Location = new Point(31, 218);
			this.labelDownloaded.Name = "labelDownloaded";
			this.labelDownloaded.Size = new Size(89, 13);
			this.labelDownloaded.TabIndex = 17;
			this.labelDownloaded.Text = "labelDownloaded";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new Size(410, 246);
			base.Controls.Add(this.labelDownloaded);
			base.Controls.Add(this.labelPerc);
			base.Controls.Add(this.labelSpeed);
			base.Controls.Add(this.progressBar);
			base.Controls.Add(this.l_aktVersion);
			base.Controls.Add(this.l_instVersion);
			base.Controls.Add(this.l_AktuelleVerison);
			base.Controls.Add(this.l_IhreVersion);
			base.Controls.Add(this.b_spaeter);
			base.Controls.Add(this.b_update);
			base.Controls.Add(this.Label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "dialog_updateinfo";
			base.Padding = new System.Windows.Forms.Padding(9);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "dialog_updateinfo";
			base.Load += new EventHandler(this.dialog_updateinfo_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
