/*
 * The session of one device on the device server: what the program knows of the device, the
 * sending of messages to it, the reading back after a store, and the page helpers of Laputa's
 * message handler in Form1.Designer.cs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace websocket_sharp_server
{
    public partial class Form1
    {
        public partial class Laputa
        {
            public static Form1 myForm;

            public ipDevice myIpDevice = new ipDevice((short)myEnums.devicetyps.device);
            public ipDevice myCopyIpDevice;
            public bool wait4Quittung;
            public bool getACopy;
            public int CountEstensionModules;
            public TrackBar myVolumeSpeaker;
            public TrackBar myVolumeMicrophone;

            private bool _getAll;
            /// <summary>
            /// Set once the device's general settings are read: the selected device can be stored.
            /// </summary>
            public bool getAll
            {
                get { return _getAll; }
                set
                {
                    _getAll = value;
                    if (value)
                        myForm.BeginInvoke(new MethodInvoker(delegate { myForm.bSpeichern.Enabled = myForm.selectedSession() == this; }));
                }
            }

            public Laputa GetMyClient()
            {
                return this;
            }

            public void Send2Client(apiMessage message)
            {
                Send(JsonConvert.SerializeObject(message, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }));
            }

            protected override void OnClose(WebSocketSharp.CloseEventArgs e)
            {
                if (!myForm.IsDisposed)
                    myForm.itemToListBox(ID, "", false);
            }

            public void log(string text)
            {
                Console.WriteLine(DateTime.Now.ToString("s") + " " + ID + " " + text);
            }

            /// <summary>
            /// Reports a resource whose read-back differs from what was sent.
            /// </summary>
            public void checkSettings(object sent, object readBack, string resource)
            {
                var settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                if (JsonConvert.SerializeObject(sent, settings) == JsonConvert.SerializeObject(readBack, settings))
                    return;
                var text = myForm.myStrings.giveString("application", "settingDiffers", false) + resource;
                log(text);
                myForm.add2Monitor(text);
            }

            /// <summary>
            /// Asks the device to reboot: 0 restart, 2 with factory settings.
            /// </summary>
            public void rebootDevice(int mode)
            {
                var message = new apiMessage(ID, "/maintenance/reboot");
                message.HEADER.isRequest = true;
                message.HEADER.operation = "PUT";
                message.HEADER.parameter = mode.ToString();
                Send2Client(message);
            }

            /// <summary>
            /// The version in a firmware file's name of the form type_version.fwu.gz, or "" for
            /// a file of another type.
            /// </summary>
            public string SW_Version(string fileName, string type)
            {
                if (!fileName.StartsWith(type + "_"))
                    return "";
                return new ipDevice.myfromServer.myfirmwareUpdate().giveFwVersion(fileName);
            }

            /// <summary>
            /// The user picks the SIP contacts of the contact group groupId.
            /// </summary>
            public void mySendTone(Button button, string groupId)
            {
                var group = myIpDevice.settings.sipContactGroups[groupId];
                var picked = myForm.pickSipContacts(myIpDevice.settings.sipContacts, group.sipContactIds, group.description);
                if (picked != null)
                    group.sipContactIds = picked;
            }

            public void trackbarRightClick(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Right)
                    MessageBox.Show(((TrackBar)sender).Value.ToString(), myForm.myStrings.giveString("application", "sliderValue", false));
            }
        }

        public class Laputa2 : Laputa
        {
            public Laputa tmp;
            public TrackBar myVolumeRingtone;
        }

        public class Laputa3 : Laputa
        {
            public Laputa tmp;
            public TrackBar myAgcMax;
        }

        public class Laputa4 : Laputa
        {
            public Laputa tmp;
            public TrackBar myAgcThreshold;
        }

        public class Laputa5 : Laputa
        {
            public TrackBar myContrast;
            public TrackBar myBrightness;
        }
    }
}
