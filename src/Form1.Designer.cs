using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace websocket_sharp_server
{
    public partial class Form1 : global::System.Windows.Forms.Form
    {

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip3 = new System.Windows.Forms.MenuStrip();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chooseOnStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkOnStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expertModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.Label4 = new System.Windows.Forms.Label();
            this.lb_Addressen = new System.Windows.Forms.ComboBox();
            this.bStart = new System.Windows.Forms.Button();
            this.bDiscovery = new System.Windows.Forms.Button();
            this.cb_searchOldDevices = new System.Windows.Forms.CheckBox();
            this.cbCentralDevice = new System.Windows.Forms.CheckBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.lb_devices = new System.Windows.Forms.ListBox();
            this.bSpeichern = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.TabControl1 = new System.Windows.Forms.TabControl();
            this.TabGeneral = new System.Windows.Forms.TabPage();
            this.TabAudio = new System.Windows.Forms.TabPage();
            this.TabSipAccount = new System.Windows.Forms.TabPage();
            this.TabNetwork = new System.Windows.Forms.TabPage();
            this.TabVideo = new System.Windows.Forms.TabPage();
            this.tbEmpfangen = new System.Windows.Forms.TextBox();
            this.panelExpert = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.Recource = new System.Windows.Forms.Label();
            this.lbResource = new System.Windows.Forms.ListBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.tb_id = new System.Windows.Forms.TextBox();
            this.bGet = new System.Windows.Forms.Button();
            this.bPut = new System.Windows.Forms.Button();
            this.bAdd = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.menuStrip3.SuspendLayout();
            this.Panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.TabControl1.SuspendLayout();
            this.panelExpert.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip3
            // 
            this.menuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.optionsToolStripMenuItem, this.helpToolStripMenuItem });
            this.menuStrip3.Name = "menuStrip3";
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.languageToolStripMenuItem, this.updatesToolStripMenuItem, this.expertModeToolStripMenuItem, this.beendenToolStripMenuItem });
            this.optionsToolStripMenuItem.Text = "Options";
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.chooseOnStartToolStripMenuItem });
            this.languageToolStripMenuItem.Text = "Language";
            this.chooseOnStartToolStripMenuItem.CheckOnClick = true;
            this.chooseOnStartToolStripMenuItem.Text = "Choose on start";
            this.chooseOnStartToolStripMenuItem.Click += new System.EventHandler(this.chooseOnStartToolStripMenuItem_Click);
            this.updatesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.checkOnStartToolStripMenuItem });
            this.updatesToolStripMenuItem.Text = "Updates";
            this.checkOnStartToolStripMenuItem.CheckOnClick = true;
            this.checkOnStartToolStripMenuItem.Text = "Check for updates on start";
            this.checkOnStartToolStripMenuItem.Click += new System.EventHandler(this.checkOnStartToolStripMenuItem_Click);
            this.expertModeToolStripMenuItem.CheckOnClick = true;
            this.expertModeToolStripMenuItem.Text = "Expert mode";
            this.expertModeToolStripMenuItem.CheckedChanged += new System.EventHandler(this.expertModeToolStripMenuItem_CheckedChanged);
            this.beendenToolStripMenuItem.Text = "Close";
            this.beendenToolStripMenuItem.Click += new System.EventHandler(this.bBeenden_Click);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // Panel1: the device column
            // 
            this.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.Panel1.Name = "Panel1";
            this.Panel1.Width = 240;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.Label4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lb_Addressen, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.bStart, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.bDiscovery, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cb_searchOldDevices, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.cbCentralDevice, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.Label1, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.lb_devices, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.bSpeichern, 0, 8);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            for (int row = 0; row < 9; row++)
                this.tableLayoutPanel1.RowStyles.Add(row == 7 ? new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F) : new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.Label4.AutoSize = true;
            this.Label4.Name = "Label4";
            this.Label4.Text = "Local IP";
            this.lb_Addressen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_Addressen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lb_Addressen.Name = "lb_Addressen";
            this.bStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bStart.Name = "bStart";
            this.bStart.Height = 30;
            this.bStart.Text = "connect";
            this.bStart.Click += new System.EventHandler(this.bStart_Click);
            this.bDiscovery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bDiscovery.Name = "bDiscovery";
            this.bDiscovery.Height = 30;
            this.bDiscovery.Text = "Search devices";
            this.bDiscovery.Click += new System.EventHandler(this.bDiscovery_Click);
            this.cb_searchOldDevices.AutoSize = true;
            this.cb_searchOldDevices.Name = "cb_searchOldDevices";
            this.cb_searchOldDevices.Text = "Search old devices";
            this.cb_searchOldDevices.CheckedChanged += new System.EventHandler(this.cb_searchOldDevices_CheckedChanged);
            this.cbCentralDevice.AutoSize = true;
            this.cbCentralDevice.Name = "cbCentralDevice";
            this.cbCentralDevice.Text = "Central device";
            this.cbCentralDevice.CheckedChanged += new System.EventHandler(this.cbCentralDevice_CheckedChanged);
            this.Label1.AutoSize = true;
            this.Label1.Name = "Label1";
            this.Label1.Text = "Select device";
            this.lb_devices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_devices.Name = "lb_devices";
            this.lb_devices.SelectedIndexChanged += new System.EventHandler(this.lb_devices_SelectedIndexChanged);
            this.bSpeichern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bSpeichern.Enabled = false;
            this.bSpeichern.Name = "bSpeichern";
            this.bSpeichern.Height = 30;
            this.bSpeichern.Text = "Store to device";
            this.bSpeichern.Click += new System.EventHandler(this.bSpeichern_Click);
            // 
            // panel3: the tabs, the monitor and the expert panel
            // 
            this.panel3.Controls.Add(this.tableLayoutPanel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Name = "panel3";
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.TabControl1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tbEmpfangen, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.panelExpert, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.TabControl1.Controls.Add(this.TabGeneral);
            this.TabControl1.Controls.Add(this.TabAudio);
            this.TabControl1.Controls.Add(this.TabSipAccount);
            this.TabControl1.Controls.Add(this.TabNetwork);
            this.TabControl1.Controls.Add(this.TabVideo);
            this.TabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl1.Name = "TabControl1";
            this.TabControl1.Visible = false;
            this.TabGeneral.AutoScroll = true;
            this.TabGeneral.Name = "TabGeneral";
            this.TabGeneral.Text = "General";
            this.TabAudio.AutoScroll = true;
            this.TabAudio.Name = "TabAudio";
            this.TabAudio.Text = "Audio";
            this.TabSipAccount.AutoScroll = true;
            this.TabSipAccount.Name = "TabSipAccount";
            this.TabSipAccount.Text = "SIP accounts";
            this.TabNetwork.AutoScroll = true;
            this.TabNetwork.Name = "TabNetwork";
            this.TabNetwork.Text = "Network";
            this.TabVideo.AutoScroll = true;
            this.TabVideo.Name = "TabVideo";
            this.TabVideo.Text = "Video";
            this.tbEmpfangen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbEmpfangen.Multiline = true;
            this.tbEmpfangen.Name = "tbEmpfangen";
            this.tbEmpfangen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.panelExpert.AutoSize = true;
            this.panelExpert.Controls.Add(this.flowLayoutPanel1);
            this.panelExpert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelExpert.Name = "panelExpert";
            this.panelExpert.Visible = false;
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.AddRange(new System.Windows.Forms.Control[] { this.Recource, this.lbResource, this.Label3, this.tb_id, this.bGet, this.bPut, this.bAdd, this.button1 });
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.Recource.AutoSize = true;
            this.Recource.Name = "Recource";
            this.Recource.Text = "Resource";
            this.lbResource.Name = "lbResource";
            this.lbResource.Size = new System.Drawing.Size(260, 95);
            this.lbResource.SelectedIndexChanged += new System.EventHandler(this.lbResource_SelectedIndexChanged);
            this.Label3.AutoSize = true;
            this.Label3.Name = "Label3";
            this.Label3.Text = "Id";
            this.tb_id.Enabled = false;
            this.tb_id.Name = "tb_id";
            this.bGet.Name = "bGet";
            this.bGet.Text = "GET";
            this.bGet.Click += new System.EventHandler(this.b_get_Click);
            this.bPut.Name = "bPut";
            this.bPut.Text = "PUT";
            this.bPut.Click += new System.EventHandler(this.bSenden_Click);
            this.bAdd.Name = "bAdd";
            this.bAdd.Text = "Add";
            this.bAdd.Click += new System.EventHandler(this.bAdd_Click);
            this.button1.Name = "button1";
            this.button1.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 760);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.menuStrip3);
            this.MainMenuStrip = this.menuStrip3;
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.menuStrip3.ResumeLayout(false);
            this.menuStrip3.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panelExpert.ResumeLayout(false);
            this.panelExpert.PerformLayout();
            this.TabControl1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.Panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        public partial class Laputa : global::WebSocketSharp.Server.WebSocketBehavior
        {
            protected override void OnMessage(global::WebSocketSharp.MessageEventArgs e)
            {
                try
                {
                    var jSonSettings = new global::Newtonsoft.Json.JsonSerializerSettings
                    {
                        MissingMemberHandling = global::Newtonsoft.Json.MissingMemberHandling.Ignore
                    };

                    var apiMessage = global::Newtonsoft.Json.JsonConvert.DeserializeObject<global::websocket_sharp_server.apiMessage>(e.Data, jSonSettings);

                    if (apiMessage.HEADER.resource == "/registration")
                    {
                        var sendMessage = new global::websocket_sharp_server.apiMessage();

                        sendMessage.HEADER.resource = "/registration";
                        sendMessage.HEADER.isRequest = false;
                        Send2Client(sendMessage);

                        sendMessage.HEADER.resource = "/maintenance/deviceInfo";
                        sendMessage.HEADER.isRequest = true;
                        sendMessage.HEADER.operation = "GET";
                        sendMessage.PAYLOAD = null;
                        Send2Client(sendMessage);

                        sendMessage.HEADER.resource = "/secrets";
                        sendMessage.HEADER.isRequest = true;
                        sendMessage.HEADER.operation = "GET";
                        sendMessage.PAYLOAD = null;
                        Send2Client(sendMessage);
                    }

                    if (wait4Quittung)
                    {
                        if ((apiMessage.HEADER.resource == "/maintenance/firmwareUpdate") && (apiMessage.HEADER.status.code == 0) && (apiMessage.HEADER.status.message == "ok")) wait4Quittung = false;
                        return;
                    }
                    if (getACopy)
                    {
                        if (apiMessage.PAYLOAD == null)
                        {
                            return;
                        }

                        if (apiMessage.HEADER.resource.StartsWith("/shared/sipContacts/_"))
                        {
                            foreach (var sipContact in (global::Newtonsoft.Json.Linq.JObject)apiMessage.PAYLOAD)
                            {
                                if (!myCopyIpDevice.settings.sipContacts.Keys.Contains(sipContact.Key)) myCopyIpDevice.settings.sipContacts.Add(sipContact.Key, global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mysipContacts>(sipContact.Value.ToString(), jSonSettings));
                            }
                        }

                        if (apiMessage.HEADER.resource.StartsWith("/settings/buttonGroups/_"))
                        {
                            foreach (var buttonGroup in (global::Newtonsoft.Json.Linq.JObject)apiMessage.PAYLOAD)
                            {
                                myCopyIpDevice.settings.buttonGroup.Add(buttonGroup.Key, global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mybuttonGroup>(buttonGroup.Value.ToString(), jSonSettings));
                            }
                        }

                        if (apiMessage.HEADER.resource == "/settings/network")
                        {
                            myCopyIpDevice.settings.network = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mynetwork>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                            checkSettings(myIpDevice.settings.network, myCopyIpDevice.settings.network, apiMessage.HEADER.resource);
                            getACopy = false;
                            myForm.Invoke(new global::System.Windows.Forms.MethodInvoker(delegate { global::System.Windows.Forms.MessageBox.Show(myForm.myStrings.giveString("application", "transmittedTo", false) + ": " + myIpDevice.maintenance.deviceInfo.articleNumber + ":" + myIpDevice.maintenance.deviceInfo.serialNumber.Trim(' ') + "." + global::System.Environment.NewLine + myForm.myStrings.giveString("application", "rebootingNow", false)); }));
                            rebootDevice(0);
                            myForm.Invoke(new global::System.Windows.Forms.MethodInvoker(delegate { myForm.Cursor = global::System.Windows.Forms.Cursors.Default; }));
                        }

                        if (apiMessage.HEADER.resource == "/settings/ringtones")
                        {
                            myCopyIpDevice.settings.ringtones = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.myringtones>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                            checkSettings(myIpDevice.settings.ringtones, myCopyIpDevice.settings.ringtones, apiMessage.HEADER.resource);
                        }

                        if (apiMessage.HEADER.resource == "/settings/lighting")
                        {
                            myCopyIpDevice.settings.lighting = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mylighting>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                            checkSettings(myIpDevice.settings.lighting, myCopyIpDevice.settings.lighting, apiMessage.HEADER.resource);
                        }

                        if (apiMessage.HEADER.resource == "/settings/general")
                        {
                            myCopyIpDevice.settings.general = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mygeneral>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                            checkSettings(myIpDevice.settings.general, myCopyIpDevice.settings.general, apiMessage.HEADER.resource);
                        }

                        if (apiMessage.HEADER.resource == "/settings/audio")
                        {
                            myCopyIpDevice.settings.audio = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.myaudio>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                            checkSettings(myIpDevice.settings.audio, myCopyIpDevice.settings.audio, apiMessage.HEADER.resource);
                        }

                        return;
                    }


                    if (apiMessage.HEADER.resource == "/maintenance/deviceInfo")
                    {
                        myIpDevice.maintenance.deviceInfo = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mymaintenance.mydeviceinfo>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                        myIpDevice.typ = (short)(myIpDevice.maintenance.deviceInfo.display != null ? myEnums.devicetyps.cameradevice : myEnums.devicetyps.device);
                        myForm.itemToListBox(ID, myIpDevice.maintenance.deviceInfo.articleNumber + ":" + myIpDevice.maintenance.deviceInfo.serialNumber.Trim(' '), true);
                    }

                    if (myForm.expertModeToolStripMenuItem.Checked)
                    {
                        myForm.myClient = this;
                        myForm.add2Monitor(apiMessage.PAYLOAD.ToString());
                    }
                    else
                    {
                        if (apiMessage.PAYLOAD == null)
                        {
                            if (apiMessage.HEADER.resource.StartsWith("/settings/buttonGroups/_"))
                                apiMessage.PAYLOAD = global::Newtonsoft.Json.Linq.JObject.Parse("{}"); else
                            return; // this message has no relevance for the config tool
                        }

                        if (apiMessage.HEADER.resource.StartsWith("/shared/cameras/_"))
                        {
                            var key = apiMessage.HEADER.resource.Substring(apiMessage.HEADER.resource.IndexOf("/_") + 1);
                            if (!myIpDevice.settings.cameras.Keys.Contains(key)) myIpDevice.settings.cameras.Add(key, global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.myCameras>(apiMessage.PAYLOAD.ToString(), jSonSettings));
                        }

                        if (apiMessage.HEADER.resource.StartsWith("/shared/sipContacts/_"))
                        {
                            var key = apiMessage.HEADER.resource.Substring(apiMessage.HEADER.resource.IndexOf("/_") + 1);
                            if (!myIpDevice.settings.sipContacts.Keys.Contains(key)) myIpDevice.settings.sipContacts.Add(key, global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mysipContacts>(apiMessage.PAYLOAD.ToString(), jSonSettings));
                        }

                        if (apiMessage.HEADER.resource.StartsWith("/settings/buttonGroups/_"))
                        {
                            var bGroup = apiMessage.HEADER.resource.Substring(apiMessage.HEADER.resource.IndexOf("/_") + 1);
                            if (!myIpDevice.settings.buttonGroup.Keys.Contains(bGroup)) myIpDevice.settings.buttonGroup.Add(bGroup, global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mybuttonGroup>(apiMessage.PAYLOAD.ToString(), jSonSettings));

                            if (myIpDevice.settings.buttonGroup.Count == myIpDevice.maintenance.deviceInfo.buttonGroups.Count())
                            {
                                foreach (var grp in myIpDevice.settings.buttonGroup)
                                {
                                    var bgSource = myIpDevice.maintenance.deviceInfo.giveButtonGroup(grp.Key);
                                    short tlpIndexRow = 0;
                                    short tlpIndexCol = 0;

                                    var tlpMain = new global::System.Windows.Forms.TableLayoutPanel();
                                    tlpMain.SuspendLayout();
                                    tlpMain.Left = 40;
                                    tlpMain.Top = 40;
                                    tlpMain.AutoSize = true;
                                    tlpMain.RowCount = 1;
                                    tlpMain.ColumnCount = bgSource.states.Count();

                                    if (grp.Value.buttons.Count == 0) // this is a empty button group, create buttons
                                    {
                                        for (short buttonIndex = 0; buttonIndex < bgSource.buttonCount; buttonIndex++)
                                        {
                                            List<ipDevice.mySettings.mybuttonGroup.mybutton> listOfButtonsInState = new List<ipDevice.mySettings.mybuttonGroup.mybutton>();
                                            foreach (var state in bgSource.states)
                                            {
                                                var button = new ipDevice.mySettings.mybuttonGroup.mybutton();
                                                button.state = state;
                                                listOfButtonsInState.Add(button);
                                            };
                                            grp.Value.buttons.Add(listOfButtonsInState);
                                        }
                                    }

                                    foreach (string state in bgSource.states)
                                    {
                                        tlpIndexRow = 0;
                                        var tlp = new global::System.Windows.Forms.TableLayoutPanel();
                                        tlp.SuspendLayout();
                                        tlp.AutoSize = true;
                                        tlp.RowCount = bgSource.buttonCount + 1;
                                        tlp.ColumnCount = 3;
                                        short tlpIndex = 0;

                                        tlp.Controls.Add(new global::System.Windows.Forms.Label
                                        { Text = myForm.myStrings.giveString("settings.buttonGroups", "buttons.state", false) + ":", Margin = new global::System.Windows.Forms.Padding(5, 25, 5, 10), Font = new global::System.Drawing.Font(new global::System.Windows.Forms.Label().Font.Name, 12, global::System.Drawing.FontStyle.Bold) , AutoSize = true }, tlpIndex, tlpIndexRow);
                                        tlp.Controls.Add(new global::System.Windows.Forms.Label
                                            { Text = myForm.myStrings.giveString("settings.buttonGroups", "buttons.state = " + state, false), Margin = new global::System.Windows.Forms.Padding(5, 25, 5, 10), Font = new global::System.Drawing.Font(new global::System.Windows.Forms.Label().Font.Name, 12, global::System.Drawing.FontStyle.Bold), AutoSize = true }, 1 + tlpIndex, tlpIndexRow);
                                        tlpIndexRow++;

                                        int tlpButtonIndex = 0;

                                        foreach (var buttonStates in grp.Value.buttons)
                                        {
                                            foreach (var btn in buttonStates)
                                            {
                                                if (state == btn.state)
                                                {
                                                    btn.sipContacts = myIpDevice.settings.sipContacts;
                                                    tlpButtonIndex++;
                                                    tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.buttonGroups", "buttons.function", false) + " " + tlpButtonIndex + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, tlpIndex, tlpIndexRow);
                                                    var cbFunction = new global::System.Windows.Forms.ComboBox();
                                                    var cbItems = new global::System.Collections.Generic.Dictionary<string, string>();
                                                    foreach (string func in bgSource.functions)
                                                        cbItems.Add(func, myForm.myStrings.giveString("settings.buttonGroups", "buttons.function = \"" + func + "\"", false));

                                                    if (state == "idle")
                                                        cbItems.Remove("dtmfTone");
                                                    if (state == "speech")
                                                        cbItems.Remove("call");

                                                    cbFunction.DataSource = new global::System.Windows.Forms.BindingSource(cbItems, null);
                                                    cbFunction.ValueMember = "Key";
                                                    cbFunction.DisplayMember = "Value";
                                                    cbFunction.DataBindings.Add("SelectedValue", btn, "myfunction");
                                                    cbFunction.Margin = new global::System.Windows.Forms.Padding(5);

                                                    tlp.Controls.Add(cbFunction, 1 + tlpIndex, tlpIndexRow);
                                                    tlpIndexRow++;

                                                    var sipLabel = new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.buttonGroups", "buttons.sipContactIds", false), AutoSize = true , Margin = new global::System.Windows.Forms.Padding(5) };
                                                    tlp.Controls.Add(sipLabel, tlpIndex, tlpIndexRow);
                                                    var sipIdTxt = new global::System.Windows.Forms.TextBox { Margin = new global::System.Windows.Forms.Padding(5) };
                                                    sipIdTxt.DataBindings.Add("text", btn, "sipContactString");
                                                    sipIdTxt.ReadOnly = true;
                                                    sipIdTxt.Visible = false;
                                                    sipIdTxt.Width = 0;
                                                    var sipIdBtn = new global::System.Windows.Forms.Button { Text = myForm.myStrings.giveString("application", "select", false), Margin = new global::System.Windows.Forms.Padding(5) };
                                                    tlp.Controls.Add(sipIdTxt, 1 + tlpIndex, tlpIndexRow);
                                                    tlp.Controls.Add(sipIdBtn, 1 + tlpIndex, tlpIndexRow);
                                                    tlpIndexRow++;

                                                    var empty = new global::System.Windows.Forms.Label { Text = "   " , Margin = new global::System.Windows.Forms.Padding(5) };
                                                    tlp.Controls.Add(empty, tlpIndex, tlpIndexRow);
                                                    var ctrlLabel = new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.buttonGroups", "buttons.ctrlFunc", false) + ": " , Margin = new global::System.Windows.Forms.Padding(5) };
                                                    tlp.Controls.Add(ctrlLabel, tlpIndex, tlpIndexRow);
                                                    var ctrlTxt = new global::System.Windows.Forms.MaskedTextBox { Mask = "###", HidePromptOnLeave = true, Margin = new global::System.Windows.Forms.Padding(5) };
                                                    tlp.Controls.Add(ctrlTxt, 1 + tlpIndex, tlpIndexRow);
                                                    ctrlTxt.DataBindings.Add("text", btn, "ctrlFunc", true, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, string.Empty);

                                                    var httpLabel = new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.buttonGroups", "buttons.httpString", false) + ": " , Margin = new global::System.Windows.Forms.Padding(5) };
                                                    tlp.Controls.Add(httpLabel, tlpIndex, tlpIndexRow);
                                                    var httpTxt = new global::System.Windows.Forms.TextBox { Margin = new global::System.Windows.Forms.Padding(5), Width = 350 };
                                                    tlp.Controls.Add(httpTxt, 1 + tlpIndex, tlpIndexRow);
                                                    httpTxt.DataBindings.Add("text", btn, "httpString");
                                                    var dtmfLabel = new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.buttonGroups", "buttons.dtmfSequence", false) + ": " , Margin = new global::System.Windows.Forms.Padding(5) };
                                                    tlp.Controls.Add(dtmfLabel, tlpIndex, tlpIndexRow);
                                                    var dtmfTxt = new global::System.Windows.Forms.TextBox { Margin = new global::System.Windows.Forms.Padding(5) };
                                                    tlp.Controls.Add(dtmfTxt, 1 + tlpIndex, tlpIndexRow);
                                                    dtmfTxt.DataBindings.Add("text", btn, "dtmfSequence");
                                                    tlpIndexRow++;

                                                    dtmfLabel.Visible = false;
                                                    dtmfTxt.Visible = false;
                                                    sipLabel.Visible = false;
                                                    sipIdTxt.Visible = false;
                                                    sipIdBtn.Visible = false;
                                                    ctrlLabel.Visible = false;
                                                    ctrlTxt.Visible = false;
                                                    httpLabel.Visible = false;
                                                    httpTxt.Visible = false;
                                                    empty.Visible = true;

                                                    var buttonIndex = tlpButtonIndex;
                                                    sipIdBtn.Click += delegate {
                                                        myForm.cmb = cbFunction;
                                                        myForm.addSipIds2Combobox(btn, grp.Key, buttonIndex);
                                                    };

                                                    cbFunction.SelectedIndexChanged += delegate
                                                    {
                                                        sipIdTxt.Visible = false;
                                                        sipIdBtn.Visible = false;
                                                        sipLabel.Visible = false;
                                                        dtmfTxt.Visible = false;
                                                        dtmfLabel.Visible = false;
                                                        ctrlLabel.Visible = false;
                                                        ctrlTxt.Visible = false;
                                                        httpLabel.Visible = false;
                                                        httpTxt.Visible = false;
                                                        empty.Visible = true;

                                                        if (btn.myfunction.StartsWith("call"))
                                                        {
                                                            sipLabel.Visible = true;
                                                            sipIdTxt.Visible = true;
                                                            sipIdBtn.Visible = true;
                                                            empty.Visible = false;
                                                        }
                                                        if (btn.myfunction.StartsWith("dtmfTone"))
                                                        {
                                                            dtmfLabel.Visible = true;
                                                            dtmfTxt.Visible = true;
                                                            empty.Visible = false;
                                                        }

                                                        if (myIpDevice.shared.buttonLeds.Keys.Contains(btn.myfunction))
                                                        {
                                                            ctrlLabel.Visible = true;
                                                            ctrlTxt.Visible = true;
                                                            empty.Visible = false;
                                                        }
                                                        if (btn.myfunction.StartsWith("httpRequest"))
                                                        {
                                                            httpLabel.Visible = true;
                                                            httpTxt.Visible = true;
                                                            empty.Visible = false;
                                                        }
                                                    };

                                                    cbFunction.VisibleChanged += delegate
                                                    {
                                                        sipIdTxt.Visible = false;
                                                        sipIdBtn.Visible = false;
                                                        sipLabel.Visible = false;
                                                        dtmfTxt.Visible = false;
                                                        dtmfLabel.Visible = false;
                                                        ctrlLabel.Visible = false;
                                                        ctrlTxt.Visible = false;
                                                        httpLabel.Visible = false;
                                                        httpTxt.Visible = false;
                                                        empty.Visible = true;

                                                        if (btn.myfunction.StartsWith("call"))
                                                        {
                                                            sipLabel.Visible = true;
                                                            sipIdTxt.Visible = true;
                                                            sipIdBtn.Visible = true;
                                                            empty.Visible = false;
                                                        }
                                                        if (btn.myfunction.StartsWith("dtmfTone"))
                                                        {
                                                            dtmfLabel.Visible = true;
                                                            dtmfTxt.Visible = true;
                                                            empty.Visible = false;
                                                        }

                                                        if (myIpDevice.shared.buttonLeds.Keys.Contains(btn.myfunction))
                                                        {
                                                            ctrlLabel.Visible = true;
                                                            ctrlTxt.Visible = true;
                                                            empty.Visible = false;
                                                        }
                                                        if (btn.myfunction.StartsWith("httpRequest"))
                                                        {
                                                            httpLabel.Visible = true;
                                                            httpTxt.Visible = true;
                                                            empty.Visible = false;
                                                        }
                                                    };
                                                }
                                            }
                                        }
                                        tlp.ResumeLayout();
                                        tlpMain.Controls.Add(tlp, tlpIndexCol, 0);
                                        tlpIndexCol++;
                                    }
                                    tlpMain.ResumeLayout();
                                    var tp = new global::System.Windows.Forms.TabPage();
                                    tp.Name = "ButtonGroup" + bgSource.id;
                                    tp.Text = myForm.myStrings.giveString("application", "buttonGroups", false) + ":" + bgSource.id;
                                    myForm.add2TapPage(tp, tlpMain);
                                }
                            }
                        }

                        if (apiMessage.HEADER.resource == "/shared/cameras/keys_")
                        {
                            var keys = global::Newtonsoft.Json.JsonConvert.DeserializeObject<keyContainer>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                            apiMessage.HEADER.isRequest = true;
                            apiMessage.HEADER.operation = "GET";
                            apiMessage.PAYLOAD = null;
                            foreach (string key in keys.keys_)
                            {
                                apiMessage.HEADER.resource = "/shared/cameras/" + key;
                                Send2Client(apiMessage);
                            }
                        }

                        if (apiMessage.HEADER.resource == "/shared/sipContacts/keys_")
                        {
                            var keys = global::Newtonsoft.Json.JsonConvert.DeserializeObject<keyContainer>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                            apiMessage.HEADER.isRequest = true;
                            apiMessage.HEADER.operation = "GET";
                            apiMessage.PAYLOAD = null;
                            foreach (string key in keys.keys_)
                            {
                                apiMessage.HEADER.resource = "/shared/sipContacts/" + key;      // get sipContact settings
                                Send2Client(apiMessage);
                            }
                        }

                        if (apiMessage.HEADER.resource == "/settings/buttonGroups/keys_")
                        {
                            var keys = global::Newtonsoft.Json.JsonConvert.DeserializeObject<keyContainer>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                            apiMessage.HEADER.isRequest = true;
                            apiMessage.HEADER.operation = "GET";
                            apiMessage.PAYLOAD = null;

                            var groupIds = new List<string>();
                            foreach (ipDevice.mymaintenance.mydeviceinfo.mybuttonGroups bgroup in myIpDevice.maintenance.deviceInfo.buttonGroups)
                                groupIds.Add(bgroup.id);
                            int buttonCount = 0;

                            keys.keys_.Sort();
                            foreach (string key in keys.keys_)
                            {
                                if (groupIds.Contains(key))
                                {
                                    apiMessage.HEADER.resource = "/settings/buttonGroups/" + key;
                                    Send2Client(apiMessage);
                                    buttonCount += 1;
                                }
                            }

                            CountEstensionModules = buttonCount;
                        }

                        if (apiMessage.HEADER.resource == "/shared/buttonLeds")
                        {
                            myIpDevice.shared.buttonLeds = global::Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                        }

                        if (apiMessage.HEADER.resource == "/fromServer/ringtoneSuppression")
                        {
                            myIpDevice.fromServer.ringtoneSuppression = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.myfromServer.myringtoneSuppression>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                        }

                        if (apiMessage.HEADER.resource == "/settings/ringtones")
                        {
                            myIpDevice.settings.ringtones = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.myringtones>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                        }

                        if (apiMessage.HEADER.resource == "/settings/sipContactGroups")
                        {
                            foreach (var jItem in (global::Newtonsoft.Json.Linq.JObject)apiMessage.PAYLOAD)
                            {
                                myIpDevice.settings.sipContactGroups.Add(jItem.Key, global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mysipContactGroups>(jItem.Value.ToString(), jSonSettings));
                            }
                        }

                        if (apiMessage.HEADER.resource == "/settings/lighting")
                        {
                            myIpDevice.settings.lighting = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mylighting>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                        }

                        if (apiMessage.HEADER.resource == "/secrets")
                        {
                            myIpDevice.secrets = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mysecrets>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                        }

                        if (apiMessage.HEADER.resource == "/settings/general")
                        {
                            myIpDevice.settings.general = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mygeneral>(apiMessage.PAYLOAD.ToString(), jSonSettings);

                            var tlp = new global::System.Windows.Forms.TableLayoutPanel();
                            tlp.SuspendLayout();
                            tlp.Left = 40;
                            tlp.Top = 40;
                            tlp.AutoSize = true;
                            tlp.RowCount = 4;
                            tlp.ColumnCount = 2;
                            int tlpIndex = 0;

                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.general", "deviceLabel", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, 0);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.general", "systemName", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, 1);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("secrets", "systemKey", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, 2);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = "HW Version:", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, 3);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = "SW Version:", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, 4);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myIpDevice.maintenance.deviceInfo.hwVersion[0].version, Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 1, 3);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myIpDevice.maintenance.deviceInfo.swVersion[0].version, Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 1, 4);

                            var deviceLabel = new global::System.Windows.Forms.TextBox();
                            deviceLabel.DataBindings.Add("Text", myIpDevice.settings.general, "deviceLabel", false, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
                            deviceLabel.ReadOnly = true;
                            deviceLabel.Margin = new global::System.Windows.Forms.Padding(5);
                            tlp.Controls.Add(deviceLabel, 1, tlpIndex);

                            var systemName = new global::System.Windows.Forms.TextBox();
                            systemName.DataBindings.Add("Text", myIpDevice.settings.general, "systemName", false, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
                            systemName.ReadOnly = false;
                            systemName.Margin = new global::System.Windows.Forms.Padding(5);
                            tlp.Controls.Add(systemName, 1, 1);

                            var systemKey = new global::System.Windows.Forms.TextBox();
                            systemKey.DataBindings.Add("Text", myIpDevice.secrets, "systemKey", false, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
                            systemKey.ReadOnly = false;
                            systemKey.Margin = new global::System.Windows.Forms.Padding(5);
                            tlp.Controls.Add(systemKey, 1, 2);

                            tlpIndex = 5;

                            if (myIpDevice.maintenance.deviceInfo.articleNumber.StartsWith("ISW541") | myIpDevice.maintenance.deviceInfo.articleNumber.StartsWith("IVW541"))
                            {
                                tlp.Controls.Add(new global::System.Windows.Forms.Label
                                { Text = myForm.myStrings.giveString("settings.lighting", "ambientLightLevel", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label
                                { Text = myForm.myStrings.giveString("settings.lighting", "ambientCallIndication", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);

                                var al = new global::System.Windows.Forms.ComboBox();
                                var ali = new global::System.Collections.Generic.Dictionary<short, string>(); ali.Add(0, myForm.myStrings.giveString("application", "off", false)); ali.Add(100, myForm.myStrings.giveString("application", "on", false));
                                al.DataSource = new global::System.Windows.Forms.BindingSource(ali, null); al.ValueMember = "Key"; al.DisplayMember = "Value";

                                if (myIpDevice.settings.lighting.ambientLightLevel != 0) myIpDevice.settings.lighting.ambientLightLevel = 100;
                                al.DataBindings.Add("SelectedValue", myIpDevice.settings.lighting, "ambientLightLevel", true, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
                                tlpIndex = 5;
                                tlp.Controls.Add(al, 1, tlpIndex++);

                                var ali_ = new global::System.Windows.Forms.CheckBox() { Margin = new global::System.Windows.Forms.Padding(5) };
                                ali_.DataBindings.Add("Checked", myIpDevice.settings.lighting, "ambientLightCallIndication");
                                tlp.Controls.Add(ali_, 1, tlpIndex++);
                            }

                            if (myIpDevice.maintenance.deviceInfo.articleNumber.StartsWith("ASI"))
                            {
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.general", "httpControl", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex);
                                var httpControl = new global::System.Windows.Forms.CheckBox() { Margin = new global::System.Windows.Forms.Padding(5) };
                                httpControl.DataBindings.Add("Checked", myIpDevice.settings.general, "httpControl");
                                tlp.Controls.Add(httpControl, 1, tlpIndex++);
                            }

                            var fsettings = new global::System.Windows.Forms.Button { AutoSize = true, Width = 300 };
                            fsettings.Text = myForm.myStrings.giveString("application", "loadFactorySettings", false);
                            fsettings.Click += delegate {
                                string sMessage = myForm.myStrings.giveString("application", "check2rebootToFactoryDefaults", false);
                                string sCaption = myForm.myStrings.giveString("application", "loadFactorySettings", false);
                                var msgBoxResult = global::System.Windows.Forms.MessageBox.Show(sMessage, sCaption, global::System.Windows.Forms.MessageBoxButtons.YesNo, global::System.Windows.Forms.MessageBoxIcon.Question, global::System.Windows.Forms.MessageBoxDefaultButton.Button2);
                                if (msgBoxResult == global::System.Windows.Forms.DialogResult.Yes) myForm.rebootDevice(2);
                            };
                            tlp.Controls.Add(fsettings, 1, tlpIndex++);

                            var fupdate = new global::System.Windows.Forms.Button { AutoSize = true, Width = 300 };
                            fupdate.Text = myForm.myStrings.giveString("application", "firmwareUpdate", false);
                            fupdate.Click += delegate {
                                var ofd = new global::System.Windows.Forms.OpenFileDialog();
                                ofd.FileName = myForm.maintenancePath;
                                ofd.InitialDirectory = myForm.maintenancePath;
                                ofd.SupportMultiDottedExtensions = true;
                                ofd.Filter = "FW-Image|*.fwu.gz";

                                if (ofd.ShowDialog(myForm) == global::System.Windows.Forms.DialogResult.OK)
                                {
                                    // check firmware version
                                    if (SW_Version(new System.IO.FileInfo(ofd.FileName).Name, myIpDevice.maintenance.deviceInfo.swVersion[0].type) == myIpDevice.maintenance.deviceInfo.swVersion[0].version)
                                    {
                                        var message = myForm.myStrings.giveString("application", "updateFileIdentical", false) + Environment.NewLine + myForm.myStrings.giveString("application", "running.versions", false) + " " + myIpDevice.maintenance.deviceInfo.swVersion[0].version + Environment.NewLine + myForm.myStrings.giveString("application", "versionInFile", false) + " " + SW_Version(new System.IO.FileInfo(ofd.FileName).Name, myIpDevice.maintenance.deviceInfo.swVersion[0].type);
                                        var title = myForm.myStrings.giveString("application", "firmwareUpdate", false);
                                        System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
                                        var result = System.Windows.Forms.MessageBox.Show(message, title, buttons);
                                        if (result == System.Windows.Forms.DialogResult.No)
                                        {
                                            myForm.maintenancePath = ofd.FileName;
                                            return;
                                        }
                                    }
                                    myIpDevice.fromServer.firmwareUpdate = new ipDevice.myfromServer.myfirmwareUpdate();
                                    myIpDevice.fromServer.firmwareUpdate.timer = 180000;
                                    myIpDevice.fromServer.firmwareUpdate.fileName = ofd.FileName;
                                    myIpDevice.fromServer.firmwareUpdate.checksum = myForm.getMD5Hash(ofd.FileName);
                                    log("FirmwareVersion of File: " + myIpDevice.fromServer.firmwareUpdate.giveFwVersion(myIpDevice.fromServer.firmwareUpdate.fileName));
                                    global::websocket_sharp_server.apiMessage firmwareUpdateMessages = new global::websocket_sharp_server.apiMessage(ID, "/fromServer/firmwareUpdate");
                                    firmwareUpdateMessages.HEADER.isRequest = false;
                                    firmwareUpdateMessages.HEADER.parameter = myIpDevice.fromServer.firmwareUpdate.checksum;
                                    firmwareUpdateMessages.PAYLOAD = global::Newtonsoft.Json.Linq.JToken.Parse(myIpDevice.fromServer.firmwareUpdate.restoreArray());
                                    var packets = (long)System.Math.Floor(new System.IO.FileInfo(myIpDevice.fromServer.firmwareUpdate.fileName).Length / 1024f);
                                    System.Action action = delegate {
                                        var progressBarPopup = new mymonitor();
                                        myForm.monitor = progressBarPopup;
                                        progressBarPopup.Text = myForm.myStrings.giveString("application", "firmwareUpdate", false);
                                        progressBarPopup.Width = 450;
                                        progressBarPopup.chkExpert.Visible = false;
                                        progressBarPopup.btnExecute.Visible = false;
                                        progressBarPopup.btnClear.Visible = false;
                                        progressBarPopup.progBar.Width = 400;
                                        progressBarPopup.myClient = GetMyClient();
                                        myForm.Invoke(new global::System.Windows.Forms.MethodInvoker(progressBarPopup.Show));
                                        firmwareUpdateMessages.HEADER.isRequest = true;
                                        firmwareUpdateMessages.HEADER.resource = "/fromServer/firmwareUpdate";
                                        firmwareUpdateMessages.HEADER.operation = "PATCH";
                                        myIpDevice.fromServer.firmwareUpdate.setFileIndex(0);
                                        var progressBarValueString = firmwareUpdateMessages.getProgress(myIpDevice.fromServer.firmwareUpdate.fileIndex);
                                        firmwareUpdateMessages.HEADER.parameter = 0 + "/" + packets + progressBarValueString;
                                        firmwareUpdateMessages.PAYLOAD = global::Newtonsoft.Json.Linq.JArray.Parse(myForm.readFileBinary(myIpDevice.fromServer.firmwareUpdate.fileName, 0));
                                        myForm.add2Monitor(myForm.Send2Client(myForm, firmwareUpdateMessages, false));
                                        firmwareUpdateMessages.HEADER.operation = "PUT";

                                        for (long i = 1; i <= packets; i++)
                                        {
                                            firmwareUpdateMessages.HEADER.parameter = i + "/" + packets + progressBarValueString;
                                            firmwareUpdateMessages.PAYLOAD = global::Newtonsoft.Json.Linq.JArray.Parse(myForm.readFileBinary(myIpDevice.fromServer.firmwareUpdate.fileName, i));
                                            myForm.add2Monitor(myForm.Send2Client(myForm, firmwareUpdateMessages, false));
                                        }
                                        myForm.Invoke(new global::System.Windows.Forms.MethodInvoker(delegate {
                                            progressBarPopup.Close();
                                            myForm.Cursor = global::System.Windows.Forms.Cursors.Default;
                                        }));
                                    };
                                    // the upload runs beside the UI thread, which shows its progress
                                    new global::System.Threading.Thread(new global::System.Threading.ThreadStart(action)).Start();
                                }
                            };
                            tlp.Controls.Add(fupdate, 1, tlpIndex++);

                            myForm.add2TapPage(myForm.TabGeneral, tlp);
                            getAll = true;
                        }

                        if (apiMessage.HEADER.resource == "/settings/audio")
                        {
                            var laputa = new Laputa();
                            myIpDevice.settings.audio = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.myaudio>(apiMessage.PAYLOAD.ToString(), jSonSettings);

                            var tlp = new global::System.Windows.Forms.TableLayoutPanel();
                            tlp.SuspendLayout();
                            tlp.Left = 40;
                            tlp.Top = 40;
                            tlp.AutoSize = true;
                            tlp.RowCount = 4;
                            tlp.ColumnCount = 2;
                            int tlpIndex = 0;

                            if (myIpDevice.maintenance.deviceInfo.articleNumber.StartsWith("ISW541") | myIpDevice.maintenance.deviceInfo.articleNumber.StartsWith("IVW541"))
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.audio", "ringtoneVolume", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.audio", "speakerVolume", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.audio", "microphoneVolume", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);
                            if (Form1.expertModus)
                            {
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.audio", "microphoneAgcMaxGain", false) + ":", Margin = new global::System.Windows.Forms.Padding(6), AutoSize = true }, 0, tlpIndex++);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.audio", "microphoneAgcThreshold", false) + ":", Margin = new global::System.Windows.Forms.Padding(7), AutoSize = true }, 0, tlpIndex++);
                            }

                            int tlpControlIndex = 0;
                            if (myIpDevice.maintenance.deviceInfo.articleNumber.StartsWith("ISW541") | myIpDevice.maintenance.deviceInfo.articleNumber.StartsWith("IVW541"))
                            {
                                var laputaDos = new Laputa2();
                                laputaDos.tmp = laputa;
                                laputaDos.myVolumeRingtone = new global::System.Windows.Forms.TrackBar();
                                laputaDos.myVolumeRingtone.Maximum = 100;
                                laputaDos.myVolumeRingtone.Minimum = 0;
                                laputaDos.myVolumeRingtone.Width = 300;
                                laputaDos.myVolumeRingtone.MouseDown += new System.Windows.Forms.MouseEventHandler(laputaDos.trackbarRightClick);
                                laputaDos.myVolumeRingtone.DataBindings.Add("Value", myIpDevice.settings.audio, "ringtoneVolume");
                                tlp.Controls.Add(laputaDos.myVolumeRingtone, 1, tlpControlIndex++);
                            }

                            laputa.myVolumeSpeaker = new global::System.Windows.Forms.TrackBar();
                            laputa.myVolumeSpeaker.Maximum = 100;
                            laputa.myVolumeSpeaker.Minimum = 0;
                            laputa.myVolumeSpeaker.Width = 300;
                            laputa.myVolumeSpeaker.MouseDown += new System.Windows.Forms.MouseEventHandler(laputa.trackbarRightClick);
                            laputa.myVolumeSpeaker.DataBindings.Add("Value", myIpDevice.settings.audio, "speakerVolume");
                            tlp.Controls.Add(laputa.myVolumeSpeaker, 1, tlpControlIndex++);

                            laputa.myVolumeMicrophone = new global::System.Windows.Forms.TrackBar();
                            laputa.myVolumeMicrophone.Maximum = 100;
                            laputa.myVolumeMicrophone.Minimum = 0;
                            laputa.myVolumeMicrophone.Width = 300;
                            laputa.myVolumeMicrophone.MouseDown += new System.Windows.Forms.MouseEventHandler(laputa.trackbarRightClick);
                            laputa.myVolumeMicrophone.DataBindings.Add("Value", myIpDevice.settings.audio, "microphoneVolume");
                            tlp.Controls.Add(laputa.myVolumeMicrophone, 1, tlpControlIndex++);

                            if (Form1.expertModus)
                            {
                                var laputa3 = new Laputa3();
                                laputa3.tmp = laputa;
                                laputa3.myAgcMax = new global::System.Windows.Forms.TrackBar();
                                laputa3.myAgcMax.Maximum = 7;
                                laputa3.myAgcMax.Minimum = 0;
                                laputa3.myAgcMax.Width = 300;
                                laputa3.myAgcMax.MouseDown += new System.Windows.Forms.MouseEventHandler(laputa3.trackbarRightClick);
                                laputa3.myAgcMax.DataBindings.Add("Value", myIpDevice.settings.audio, "microphoneAgcMaxGain");
                                tlp.Controls.Add(laputa3.myAgcMax, 1, tlpControlIndex++);

                                var laputa4 = new Laputa4();
                                laputa4.tmp = laputa;
                                laputa4.myAgcThreshold = new global::System.Windows.Forms.TrackBar();
                                laputa4.myAgcThreshold.Maximum = 7;
                                laputa4.myAgcThreshold.Minimum = 0;
                                laputa4.myAgcThreshold.Width = 300;
                                laputa4.myAgcThreshold.MouseDown += new System.Windows.Forms.MouseEventHandler(laputa4.trackbarRightClick);
                                laputa4.myAgcThreshold.DataBindings.Add("Value", myIpDevice.settings.audio, "microphoneAgcThreshold");
                                tlp.Controls.Add(laputa4.myAgcThreshold, 1, tlpControlIndex++);
                            }

                            if (myIpDevice.maintenance.deviceInfo.articleNumber.StartsWith("ISW541") | myIpDevice.maintenance.deviceInfo.articleNumber.StartsWith("IVW541"))
                            {
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.ringtones", "repeat", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);

                                var repeatBox = new global::System.Windows.Forms.ComboBox();
                                for (int i = 1; i <= 5; i++) repeatBox.Items.Add(i);
                                repeatBox.DataBindings.Add("Selectedindex", myIpDevice.settings.ringtones, "repeat");
                                repeatBox.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(repeatBox, 1, tlpControlIndex++);

                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.ringtones", "call", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.ringtones", "doorbell", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.ringtones", "sipContactGroups", false) + " 1:", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.ringtones", "sipContactGroups", false) + " 2:", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);

                                var cb1 = new global::System.Windows.Forms.ComboBox();
                                var cb2 = new global::System.Windows.Forms.ComboBox();
                                var cb3 = new global::System.Windows.Forms.ComboBox();
                                var cb4 = new global::System.Windows.Forms.ComboBox();
                                for (int i = 1; i <= 13; i++)
                                {
                                    cb1.Items.Add(myForm.myStrings.giveString("application", "ringtone", false) + " " + i);
                                    cb2.Items.Add(myForm.myStrings.giveString("application", "ringtone", false) + " " + i);
                                    cb3.Items.Add(myForm.myStrings.giveString("application", "ringtone", false) + " " + i);
                                    cb4.Items.Add(myForm.myStrings.giveString("application", "ringtone", false) + " " + i);
                                }

                                foreach (ipDevice.mySettings.myringtones.mySipContactGroups contactGroup in myIpDevice.settings.ringtones.sipContactGroups)
                                {
                                    if (contactGroup.groupId == "_0") cb3.DataBindings.Add("Selectedindex", contactGroup, "ringtone");
                                    if (contactGroup.groupId == "_1") cb4.DataBindings.Add("Selectedindex", contactGroup, "ringtone");
                                }

                                cb1.DataBindings.Add("Selectedindex", myIpDevice.settings.ringtones, "call");
                                cb2.DataBindings.Add("Selectedindex", myIpDevice.settings.ringtones, "doorbell");
                                cb1.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(cb1, 1, tlpControlIndex++);
                                cb2.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(cb2, 1, tlpControlIndex++);

                                var tlp3 = new global::System.Windows.Forms.TableLayoutPanel();
                                var button3 = new global::System.Windows.Forms.Button();
                                button3.Click += new global::System.EventHandler((object sender, EventArgs args) => { mySendTone((global::System.Windows.Forms.Button)sender, "_0"); });
                                button3.Text = "Edit";
                                tlp3.Controls.Add(cb3, 0, 0);
                                tlp3.Controls.Add(button3, 1, 0);
                                tlp3.RowCount = 1;
                                tlp3.ColumnCount = 2;
                                tlp3.AutoSize = true;

                                var tlp4 = new global::System.Windows.Forms.TableLayoutPanel();
                                var button4 = new global::System.Windows.Forms.Button();
                                button4.Click += new global::System.EventHandler((object sender, EventArgs args) => { mySendTone((global::System.Windows.Forms.Button)sender, "_1"); });
                                button4.Text = "Edit";
                                tlp4.Controls.Add(cb4, 0, 0);
                                tlp4.Controls.Add(button4, 1, 0);
                                tlp4.RowCount = 1;
                                tlp4.AutoSize = true;

                                tlp3.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(tlp3, 1, tlpControlIndex++);
                                tlp4.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(tlp4, 1, tlpControlIndex++);

                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("application", "ringtoneSuppression", false), Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, 0, tlpIndex++);
                                var ch1 = new global::System.Windows.Forms.CheckBox();
                                ch1.DataBindings.Add("Checked", myIpDevice.fromServer.ringtoneSuppression, "activation");
                                tlp.Controls.Add(ch1, 1, tlpControlIndex++);
                            }

                            myForm.add2TapPage(myForm.TabAudio, tlp);
                        }

                        if (apiMessage.HEADER.resource == "/settings/sipAccounts")
                        {
                            myIpDevice.settings.sipAccounts = global::Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, ipDevice.mySettings.mysipAccounts>>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                            var tlp = new global::System.Windows.Forms.TableLayoutPanel();
                            tlp.SuspendLayout();
                            tlp.Left = 40;
                            tlp.Top = 40;
                            tlp.AutoSize = true;
                            tlp.RowCount = 20;
                            tlp.ColumnCount = 0;
                            short tlpIndex = 0;

                            foreach (var sip in myIpDevice.settings.sipAccounts)
                            {
                                tlp.ColumnCount = tlp.ColumnCount + 2;
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "name", false) + ":", Margin = new global::System.Windows.Forms.Padding(5), AutoSize = true }, tlpIndex, 0);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "autoAcceptIncoming", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 1);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "audioCodecs", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 2);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "callTimeout", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 3);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "registerTimeout", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 4);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "userId", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 5);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "authId", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 6);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "authPassword", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 7);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "server", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 8);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "domain", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 9);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "serverPort", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 10);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "rtpPort", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 11);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "registerToServer", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 12);
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.sipAccounts", "ringingTimeout", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, tlpIndex, 13);

                                var name = new global::System.Windows.Forms.TextBox();
                                tlp.Controls.Add(name, 1 + tlpIndex, 0);
                                name.DataBindings.Add("Text", sip.Value, "name");
                                var acceptIncoming = new global::System.Windows.Forms.CheckBox();
                                tlp.Controls.Add(acceptIncoming, 1 + tlpIndex, 1);
                                acceptIncoming.DataBindings.Add("Checked", sip.Value, "acceptIncoming");
                                var audioCodecs = new global::System.Windows.Forms.ListBox();
                                foreach (string codec in myIpDevice.maintenance.deviceInfo.audioCodecs) audioCodecs.Items.Add(codec);
                                audioCodecs.Enabled = false;
                                tlp.Controls.Add(audioCodecs, 1 + tlpIndex, 2);
                                var callTimeout = new global::System.Windows.Forms.MaskedTextBox { HidePromptOnLeave = true, Mask = "#####" };
                                tlp.Controls.Add(callTimeout, 1 + tlpIndex, 3);
                                callTimeout.DataBindings.Add("Text", sip.Value, "callTimeout");
                                var registerTimeout = new global::System.Windows.Forms.MaskedTextBox { HidePromptOnLeave = true, Mask = "#####" };
                                tlp.Controls.Add(registerTimeout, 1 + tlpIndex, 4);
                                registerTimeout.DataBindings.Add("Text", sip.Value, "registerTimeout");
                                var userId = new global::System.Windows.Forms.TextBox();
                                tlp.Controls.Add(userId, 1 + tlpIndex, 5);
                                userId.DataBindings.Add("Text", sip.Value, "userId");
                                var authId = new global::System.Windows.Forms.TextBox();
                                tlp.Controls.Add(authId, 1 + tlpIndex, 6);
                                authId.DataBindings.Add("Text", sip.Value, "authId");
                                var authPassword = new global::System.Windows.Forms.TextBox();
                                tlp.Controls.Add(authPassword, 1 + tlpIndex, 7);
                                authPassword.DataBindings.Add("Text", sip.Value, "authPassword");
                                var server = new global::System.Windows.Forms.TextBox();
                                tlp.Controls.Add(server, 1 + tlpIndex, 8);
                                server.DataBindings.Add("Text", sip.Value, "server");
                                var domain = new global::System.Windows.Forms.TextBox();
                                tlp.Controls.Add(domain, 1 + tlpIndex, 9);
                                domain.DataBindings.Add("Text", sip.Value, "domain");
                                var serverPort = new global::System.Windows.Forms.MaskedTextBox { HidePromptOnLeave = true, Mask = "#####" };
                                tlp.Controls.Add(serverPort, 1 + tlpIndex, 10);
                                serverPort.DataBindings.Add("Text", sip.Value, "serverPort");
                                var rtpPort = new global::System.Windows.Forms.MaskedTextBox { HidePromptOnLeave = true, Mask = "#####" };
                                tlp.Controls.Add(rtpPort, 1 + tlpIndex, 11);
                                rtpPort.DataBindings.Add("Text", sip.Value, "rtpPort");
                                var registerToServer = new global::System.Windows.Forms.CheckBox();
                                tlp.Controls.Add(registerToServer, 1 + tlpIndex, 12);
                                registerToServer.DataBindings.Add("Checked", sip.Value, "registerToServer");
                                var ringingTimeout = new global::System.Windows.Forms.MaskedTextBox { HidePromptOnLeave = true, Mask = "#####" };
                                tlp.Controls.Add(ringingTimeout, 1 + tlpIndex, 13);
                                ringingTimeout.DataBindings.Add("Text", sip.Value, "ringingTimeout");

                                tlpIndex = (short)(tlpIndex + 2);
                            }

                            myForm.add2TapPage(myForm.TabSipAccount, tlp);
                        }

                        if (apiMessage.HEADER.resource == "/settings/timeDate")
                        {
                            myIpDevice.settings.timeDate = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mytimeDate>(apiMessage.PAYLOAD.ToString(), jSonSettings);
                        }

                        if (apiMessage.HEADER.resource == "/settings/network")
                        {
                            myIpDevice.settings.network = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mynetwork>(apiMessage.PAYLOAD.ToString(), jSonSettings);

                            var tlp = new global::System.Windows.Forms.TableLayoutPanel();
                            tlp.Left = 40;
                            tlp.Top = 40;
                            tlp.AutoSize = true;
                            tlp.RowCount = 10;
                            tlp.ColumnCount = 2;
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.network", "hostname", false) + ":", AutoSize = true, Margin = new Padding(5) }, 0, 0);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.network", "adapters", false) + ":", AutoSize = true, Margin = new Padding(5) }, 0, 1);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.network", "adapters.name", false) + ":", AutoSize = true, Margin = new Padding(5) }, 0, 2);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.network", "adapters.dhcp", false) + ":", AutoSize = true, Margin = new Padding(5) }, 0, 3);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.network", "adapters.ipAddr", false) + ":", AutoSize = true, Margin = new Padding(5) }, 0, 4);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.network", "adapters.subnet", false) + ":", AutoSize = true, Margin = new Padding(5) }, 0, 5);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.network", "adapters.gateway", false) + ":", AutoSize = true, Margin = new Padding(5) }, 0, 6);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.network", "adapters.dnsServ", false) + ":", AutoSize = true, Margin = new Padding(5) }, 0, 7);
                            var hostname = new global::System.Windows.Forms.TextBox();
                            hostname.DataBindings.Add("Text", myIpDevice.settings.network, "hostname");
                            hostname.Margin = new global::System.Windows.Forms.Padding(5);
                            tlp.Controls.Add(hostname, 1, 0);
                            for (int i = 0; i < myIpDevice.settings.network.adapters.Count; i++)
                            {
                                tlp.ColumnCount = i + 2;
                                tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myIpDevice.settings.network.adapters[i].name, Margin = new global::System.Windows.Forms.Padding(5) }, 1 + i, 2);
                                var dhcp = new global::System.Windows.Forms.CheckBox();
                                dhcp.DataBindings.Add("Checked", myIpDevice.settings.network.adapters[i], "dhcp");
                                dhcp.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(dhcp, 1 + i, 3);
                                ipbox ipAddr = new ipbox();
                                ipAddr.DataBindings.Add("Text", myIpDevice.settings.network.adapters[i], "ipAddr");
                                ipAddr.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(ipAddr, 1 + i, 4);
                                ipbox subnet = new ipbox();
                                subnet.DataBindings.Add("Text", myIpDevice.settings.network.adapters[i], "subnet");
                                subnet.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(subnet, 1 + i, 5);
                                ipbox gateway = new ipbox();
                                gateway.DataBindings.Add("Text", myIpDevice.settings.network.adapters[i], "gateway");
                                gateway.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(gateway, 1 + i, 6);
                                ipbox dnsServ = new ipbox();
                                dnsServ.DataBindings.Add("Text", myIpDevice.settings.network.adapters[i], "dnsServ");
                                dnsServ.Margin = new global::System.Windows.Forms.Padding(5);
                                tlp.Controls.Add(dnsServ, 1 + i, 7);
                            }

                            myForm.add2TapPage(myForm.TabNetwork, tlp);
                        }

                        if (apiMessage.HEADER.resource == "/settings/display")
                        {
                            var laputa5 = new Laputa5();
                            var tlp = new global::System.Windows.Forms.TableLayoutPanel();
                            tlp.Left = 40;
                            tlp.Top = 40;
                            tlp.AutoSize = true;
                            tlp.RowCount = 10;
                            tlp.ColumnCount = 2;

                            short tlpIndex = 0;
                            myIpDevice.settings.display = global::Newtonsoft.Json.JsonConvert.DeserializeObject<ipDevice.mySettings.mydisplay>(apiMessage.PAYLOAD.ToString(), jSonSettings);

                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.display", "contrast", false) + ":", AutoSize = true, Margin = new Padding(5) }, 0, tlpIndex++);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.display", "brightness", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, 0, tlpIndex++);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.display", "language", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, 0, tlpIndex++);
                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.display", "turnOffTimeOut", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, 0, tlpIndex++);
                            tlpIndex = 0;

                            laputa5.myContrast = new global::System.Windows.Forms.TrackBar();
                            laputa5.myContrast.Maximum = 100;
                            laputa5.myContrast.Minimum = 0;
                            laputa5.myContrast.Width = 300;
                            laputa5.myContrast.MouseDown += new System.Windows.Forms.MouseEventHandler(laputa5.trackbarRightClick);
                            laputa5.myContrast.DataBindings.Add("Value", myIpDevice.settings.display, "contrast");
                            tlp.Controls.Add(laputa5.myContrast, 1, tlpIndex++);

                            laputa5.myBrightness = new global::System.Windows.Forms.TrackBar();
                            laputa5.myBrightness.Maximum = 100;
                            laputa5.myBrightness.Minimum = 0;
                            laputa5.myBrightness.Width = 300;
                            laputa5.myBrightness.MouseDown += new System.Windows.Forms.MouseEventHandler(laputa5.trackbarRightClick);
                            laputa5.myBrightness.DataBindings.Add("Value", myIpDevice.settings.display, "brightness");
                            tlp.Controls.Add(laputa5.myBrightness, 1, tlpIndex++);

                            var language = new global::System.Windows.Forms.ComboBox();
                            language.Items.AddRange(myIpDevice.maintenance.deviceInfo.display.languages);
                            language.DataBindings.Add("SelectedItem", myIpDevice.settings.display, "language");
                            tlp.Controls.Add(language, 1, tlpIndex++);

                            var sco = new global::System.Collections.Generic.Dictionary<short, string>();
                            for (short i = 10; i <= 180; i += 5) sco.Add(i, i + " sec.");
                            var turnOffTimeout = new global::System.Windows.Forms.ComboBox();
                            turnOffTimeout.DataSource = new global::System.Windows.Forms.BindingSource(sco, null); turnOffTimeout.ValueMember = "Key"; turnOffTimeout.DisplayMember = "Value";
                            turnOffTimeout.DataBindings.Add("SelectedValue", myIpDevice.settings.display, "turnOffTimeout");
                            turnOffTimeout.Margin = new global::System.Windows.Forms.Padding(5);
                            tlp.Controls.Add(turnOffTimeout, 1, tlpIndex++);

                            var button = new global::System.Windows.Forms.Button();
                            button.Text = myForm.myStrings.giveString("application", "configureCamera", false);
                            button.AutoSize = true;
                            button.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                            button.Click += new global::System.EventHandler(delegate (object sender, EventArgs args) { myForm.iniCamera(); });
                            tlp.Controls.Add(button, 1, tlpIndex++);

                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.timeDate", "server", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, 0, tlpIndex);
                            var timeServer = new global::System.Windows.Forms.TextBox();
                            timeServer.DataBindings.Add("Text", myIpDevice.settings.timeDate, "server", false, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
                            timeServer.Margin = new global::System.Windows.Forms.Padding(5);
                            timeServer.Width = 400;
                            tlp.Controls.Add(timeServer, 1, tlpIndex++);

                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.timeDate", "zone", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, 0, tlpIndex);
                            var zone = new global::System.Windows.Forms.ComboBox();
                            for (short i = -12; i < 13; i++) zone.Items.Add(i);
                            zone.DataBindings.Add("SelectedItem", myIpDevice.settings.timeDate, "zone", false, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
                            tlp.Controls.Add(zone, 1, tlpIndex++);

                            tlp.Controls.Add(new global::System.Windows.Forms.Label { Text = myForm.myStrings.giveString("settings.timeDate", "autoDst", false) + ":", AutoSize = true, Margin = new global::System.Windows.Forms.Padding(5) }, 0, tlpIndex);
                            var auto = new global::System.Windows.Forms.CheckBox() { Margin = new global::System.Windows.Forms.Padding(5) };
                            auto.DataBindings.Add("Checked", myIpDevice.settings.timeDate, "autoDst", false, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
                            tlp.Controls.Add(auto, 1, tlpIndex++);

                            myForm.add2TapPage(myForm.TabVideo, tlp);
                        }
                        myIpDevice.oldSettingString = global::Newtonsoft.Json.JsonConvert.SerializeObject(myIpDevice, global::Newtonsoft.Json.Formatting.Indented, new global::Newtonsoft.Json.JsonSerializerSettings
                        {
                            NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore
                        });
                    }
                }
                catch (global::System.Exception ex)
                {
                    global::System.Console.WriteLine(ex);
                    myForm.add2Monitor(e.Data);
                }
            }
        }
    }
}
