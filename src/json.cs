/*
 * Models a device's JSON document as nested classes that Newtonsoft.Json reads and writes by
 * property name: maintenance data reported by the device, editable settings, and the fromServer
 * and secrets sections. Members marked JsonIgnore stay on the client only and are never written or
 * read. The constructors create most sections up front, so a fresh ipDevice can be filled in
 * without null checks. The sections lighting, audio, ringtones and ringtoneSuppression stay null
 * until assigned or deserialized. Button objects expose their function-specific fields only when
 * myfunction matches, and return null otherwise. ipUpdate carries one numbered block of an update,
 * and keyContainer holds a keys_ string list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace websocket_sharp_server
{
    public class ipDevice
    {
        /// <summary>
        /// Excluded from JSON, so it survives only in memory and is never sent to the device.
        /// </summary>
        [JsonIgnoreAttribute]
        public string oldSettingString;

        /// <summary>
        /// Excluded from JSON; it is set only through the constructor argument or by assignment.
        /// </summary>
        [JsonIgnoreAttribute]
        public short typ { get; set; }
        /// <summary>
        /// Creates the four top-level sections so callers can set nested values at once; systemKey
        /// starts empty instead of null.
        /// </summary>
        public ipDevice(short myTyp)
        {
            typ = myTyp;
            
            maintenance = new ipDevice.mymaintenance();
            settings = new ipDevice.mySettings();
            fromServer = new ipDevice.myfromServer();
            secrets = new ipDevice.mysecrets();
            shared = new ipDevice.myshared();

            secrets.systemKey = "";
        }

        public mymaintenance maintenance { get; set; }

        /// <summary>
        /// Only deviceInfo is created here.
        /// </summary>
        public class mymaintenance
        {
            public mymaintenance()
            {
                deviceInfo = new ipDevice.mymaintenance.mydeviceinfo();
            }
            public mydeviceinfo deviceInfo { get; set; }
            /// <summary>
            /// deviceclass and deviceClass are separate properties, and both are always written.
            /// </summary>
            public class mydeviceinfo
            {
                public string deviceclass { get; set; }
                public string deviceClass { get; set; }
                public string deviceId { get; set; }
                public string oem { get; set; }
                public string articleNumber { get; set; }
                public string serialNumber { get; set; }
                public string deviceKey { get; set; }
                public string[] audioCodecs { get; set; }
                public int firmwareUpdateBlockSize { get; set; }
                public List<myVersion> hwVersion { get; set; }
                public List<myVersion> swVersion { get; set; }
                /// <summary>
                /// Kept as a raw JObject, so no class here fixes its shape.
                /// </summary>
                public Newtonsoft.Json.Linq.JObject localButtons { get; set; }
                /// <summary>
                /// Linear search by exact, case-sensitive id that returns the first match or null.
                /// The constructor leaves buttonGroups null, so the array must first be set, for
                /// example by deserialization; the foreach throws on null.
                /// </summary>
                public mybuttonGroups giveButtonGroup(string id)
                {
                    foreach (mybuttonGroups button in buttonGroups)
                    {
                        if (button.id == id)
                            return button;
                    }
                    return null;
                }
                /// <summary>
                /// Each entry gives a group id, its button count and the allowed state and function
                /// strings. It is separate from settings.buttonGroup, which holds the configured
                /// buttons.
                /// </summary>
                public mybuttonGroups[] buttonGroups { get; set; }

                public myExtensionModules[] extensionModules { get; set; }
                /// <summary>
                /// Only the version lists are created. buttonGroups, extensionModules, display,
                /// audioCodecs and networkAdapters stay null until JSON or a caller supplies them.
                /// </summary>
                public mydeviceinfo()
                {
                    hwVersion = new List<myVersion>();
                    swVersion = new List<myVersion>();
                }
                public mydisplay display { get; set; }
                public class mybuttonGroups
                {
                    public string id { get; set; }
                    public short buttonCount { get; set; }
                    public string[] states { get; set; }
                    public string[] functions { get; set; }
                }
                public class myExtensionModules
                {
                    /// <summary>
                    /// Stored as a long, unlike the string serialNumber of the device itself.
                    /// </summary>
                    public long serialNumber { get; set; }
                    public string type { get; set; }
                    public string parameter { get; set; }
                }
                public class myVersion
                {
                    public string module { get; set; }
                    public string version { get; set; }
                    public string type { get; set; }
                }
                public class mydisplay
                {
                    public string[] languages { get; set; }
                    public string resolution { get; set; }
                    public string diagonal { get; set; }
                }
                public string[] networkAdapters { get; set; }
            }
        }

        public myshared shared { get; set; }
        /// <summary>
        /// Shared device data; buttonLeds is keyed by the button functions that drive a control
        /// output.
        /// </summary>
        public class myshared
        {
            public myshared() { buttonLeds = new Dictionary<string, object>(); }
            public Dictionary<string, object> buttonLeds { get; set; }
        }

        public myfromServer fromServer { get; set; }
        public mysecrets secrets { get; set; }
        public mySettings settings { get; set; }

        /// <summary>
        /// ringtoneSuppression is not created and stays null until set.
        /// </summary>
        public class myfromServer
        {
            public myfromServer() { }
            public myringtoneSuppression ringtoneSuppression { get; set; }
            public myfirmwareUpdate firmwareUpdate { get; set; }
            /// <summary>
            /// A firmware upload: the file, its MD5 checksum, the time allowed and the index of
            /// the file sent. The version stands in the file's name: type_version.fwu.gz.
            /// </summary>
            public class myfirmwareUpdate
            {
                public int timer { get; set; }
                public string fileName { get; set; }
                public string checksum { get; set; }
                public long fileIndex { get; private set; }
                public void setFileIndex(long index) { fileIndex = index; }
                public string restoreArray() { return "[]"; }
                public string giveFwVersion(string path)
                {
                    var name = System.IO.Path.GetFileName(path);
                    var start = name.IndexOf('_') + 1;
                    if (start == 0 || !name.EndsWith(".fwu.gz"))
                        return "";
                    return name.Substring(start, name.Length - ".fwu.gz".Length - start);
                }
            }
            public class myringtoneSuppression
            {
                public bool activation { get; set; }
            }
        }

        public class mysecrets
        {
            public mysecrets() { }
            public string systemKey { get; set; }
        }

        public class mySettings
        {
            /// <summary>
            /// Builds general, network, timeDate, display and the five dictionaries. lighting,
            /// audio and ringtones are left null, so code on a new object must create them before
            /// use.
            /// </summary>
            public mySettings()
            {
                general = new ipDevice.mySettings.mygeneral();
                network = new ipDevice.mySettings.mynetwork();
                timeDate = new ipDevice.mySettings.mytimeDate();
                display = new ipDevice.mySettings.mydisplay();
                // All dictionaries are keyed by string ids. A button's sipContactAsString looks up
                // its contact ids in a dictionary of this type.
                sipContacts = new Dictionary<string, mysipContacts>();
                buttonGroup = new Dictionary<string, mybuttonGroup>();
                sipAccounts = new Dictionary<string, mysipAccounts>();
                cameras = new Dictionary<string, myCameras>();
                sipContactGroups = new Dictionary<string, mysipContactGroups>();
            }

            public mylighting lighting { get; set; }
            public class mylighting
            {
                public bool ambientLightCallIndication { get; set; }
                public short ambientLightLevel { get; set; }
            }

            public mygeneral general { get; set; }
            public class mygeneral
            {
                /// <summary>
                /// httpControl defaults to true, and a value present in the JSON replaces it.
                /// </summary>
                public mygeneral()
                {
                    syslog = new mygeneral.mysyslog();
                    httpControl = true;
                }

                public string deviceLabel { get; set; }
                public bool httpControl { get; set; }
                public mysyslog syslog { get; set; }
                public string systemName { get; set; }

                public class mysyslog
                {
                    public short portnum { get; set; }
                    public string server { get; set; }
                    public short severityLevel { get; set; }
                }

            }
            public mynetwork network { get; set; }
            public class mynetwork
            {
                public mynetwork() { adapters = new List<myAdapter>(); }
                public string hostname { get; set; }
                public List<myAdapter> adapters { get; set; }
                public class myAdapter
                {
                    public string name { get; set; }
                    public bool dhcp { get; set; }
                    public string ipAddr { get; set; }
                    public string macAddr { get; set; }
                    public string subnet { get; set; }
                    public string gateway { get; set; }
                    public string dnsServ { get; set; }
                    public string extIpAddr { get; set; }
                }
            }

            public Dictionary<string, mysipContactGroups> sipContactGroups { get; set; }
            public class mysipContactGroups
            {
                public mysipContactGroups() { sipContactIds = new List<string>(); }
                public string description { get; set; }
                /// <summary>
                /// Ids are held as plain strings, and nothing here checks them against sipContacts.
                /// </summary>
                public List<string> sipContactIds { get; set; }
            }

            public Dictionary<string, mysipContacts> sipContacts { get; set; }
            
            public class mysipContacts
            {
                /// <summary>
                /// Each contact may hold several addresses, keyed by string.
                /// </summary>
                public mysipContacts() { addresses = new Dictionary<string, myaddresses>(); }
                public string deviceId { get; set; }
                public string cameraId { get; set; }
                public string description { get; set; }
                public Dictionary<string, myaddresses> addresses { get; set; }
                public class myaddresses
                {
                    public string uri { get; set; }
                    public bool peerToPeer { get; set; }
                }
            }

            public Dictionary<string, myCameras> cameras { get; set; }
            public class myCameras
            {
                public myCameras() { streams = new List<myStreams>(); }
                public string description { get; set; }
                public string deviceId { get; set; }
                public string locationId { get; set; }
                public List<myStreams> streams { get; set; }
                public class myStreams
                {
                    public string codec { get; set; }
                    public string resolution { get; set; }
                    public string protocol { get; set; }
                    public string link { get; set; }
                }
            }

            public Dictionary<string, mybuttonGroup> buttonGroup { get; set; }
            public class mybuttonGroup
            {
                /// <summary>
                /// Buttons form a list of lists, kept in the order of the nested JSON arrays.
                /// </summary>
                public mybuttonGroup() { buttons = new List<List<mybutton>>(); }
                public int positionX { get; set; }
                public int positionY { get; set; }
                public List<List<mybutton>> buttons { get; set; }
                public int activationTime { get; set; }
                public int deadTime { get; set; }

                /// <summary>
                /// Holds one configured button. myfunction maps to the JSON key "function". The
                /// getters of sipContactIds, ctrlFunc, httpString and dtmfSequence return their
                /// stored values only when myfunction matches, and null otherwise. The setters
                /// always store, so a value stays through a change of function and reappears when
                /// the function is switched back.
                /// </summary>
                public class mybutton
                {
                    public mybutton() { sipContactIds = new List<string>(); }
                    [JsonProperty(PropertyName = "function")]
                    public string myfunction { get; set; }
                    public string state { get; set; }

                    public int delay { get; set; }
                    private List<string> _sipContactIds;
                    public List<string> sipContactIds
                    {
                        get
                        {
                            // Example: with function "dtmfTone" this returns null, while "call" or
                            // "chainCall" returns the list set by the constructor.
                            if ((myfunction == "call") || (myfunction == "chainCall"))
                                return this._sipContactIds;
                            else
                                return null;
                        }
                        // the null that the getter gives for other functions is written to JSON;
                        // read back, it must not replace the list
                        set { this._sipContactIds = value ?? new List<string>(); }
                    }
                    public string locationId { get; set; }
                    /// <summary>
                    /// Excluded from JSON. It must be pointed at the contacts dictionary before
                    /// sipContactAsString is read.
                    /// </summary>
                    [JsonIgnoreAttribute]
                    public Dictionary<string, ipDevice.mySettings.mysipContacts> sipContacts;
                    /// <summary>
                    /// Reading this needs myfunction to be "call" or "chainCall", because otherwise
                    /// sipContactIds is null and the loop throws. Writing it needs the same,
                    /// because Clear runs on the getter's result.
                    /// </summary>
                    [JsonIgnoreAttribute]
                    public string sipContactAsString
                    {
                        get 
                        {
                            // Only ids starting with "_" are looked up, and a missing key throws
                            // KeyNotFoundException. Example: ids ["_a","x","_b"] with descriptions
                            // "Door" and "Gate" give "Door;Gate".
                            string sipContactAsString = "";
                            foreach (string id in sipContactIds)
                            {
                                if (id.StartsWith("_"))
                                {
                                    sipContactAsString += sipContacts[id].description + ";";
                                }
                            }
                            // Trim removes every leading and trailing semicolon, including any at
                            // the ends of the descriptions.
                            return sipContactAsString.Trim(';');
                        }
                        set
                        {
                            // Replaces the ids with the non-empty pieces of value, so "a;;b;"
                            // becomes ["a","b"].
                            sipContactIds.Clear();
                            sipContactIds.AddRange(value.Split(';'));
                            sipContactIds.RemoveAll(str => String.IsNullOrEmpty(str));
                        }
                    }
                    /// <summary>
                    /// Excluded from JSON. It reads the backing list directly, so it works for any
                    /// function and joins every id. Example: ["_a","x"] gives "_a;x".
                    /// </summary>
                    [JsonIgnoreAttribute]
                    public string sipContactString
                    {
                        get
                        {
                            string sipContactString = "";
                            foreach (string id in this._sipContactIds)
                            {
                                sipContactString += id + ";";
                            }
                            return sipContactString.Trim(';');
                        }
                    }
                    /// <summary>
                    /// Starts at 0, so a button switched to "ctrlFunc" reports 0 until set. Being
                    /// nullable lets the getter return null for other functions.
                    /// </summary>
                    private int? _ctrlFunc = 0;
                    public int? ctrlFunc
                    {
                        get
                        {
                            if (myfunction == "ctrlFunc")
                                return this._ctrlFunc;
                            else
                                return null;
                        }
                        set { this._ctrlFunc = value; }
                    }
                    private string _httpString;
                    /// <summary>
                    /// Returned only when myfunction is "httpRequest".
                    /// </summary>
                    public string httpString
                    {
                        get
                        {
                            if (myfunction == "httpRequest")
                                return this._httpString;
                            else
                                return null;
                        }
                        set { this._httpString = value; }
                    }
                    private string _dtmfSeqpuence;
                    /// <summary>
                    /// Returned only when myfunction is "dtmfTone".
                    /// </summary>
                    public string dtmfSequence 
                    {
                        get 
                        {
                            if (myfunction == "dtmfTone")
                                return this._dtmfSeqpuence;
                            else
                                return null;
                        }
                        set { this._dtmfSeqpuence = value; }
                    }
                }
            }

            public Dictionary<string, mysipAccounts> sipAccounts { get; set; }
            /// <summary>
            /// No constructor, so audioCodecs and videoCodecs are null until set or deserialized.
            /// </summary>
            public class mysipAccounts
            {
                public string name { get; set; }
                public bool active { get; set; }
                public bool acceptIncoming { get; set; }
                public int callTimeout { get; set; }
                public int ringingTimeout { get; set; }
                public List<string> audioCodecs { get; set; }
                public string[] videoCodecs { get; set; }
                public short videoFps { get; set; }
                public string videoResolution { get; set; }
                public bool registerToServer { get; set; }
                public string userId { get; set; }
                public string authId { get; set; }
                public string authPassword { get; set; }
                public string server { get; set; }
                public string domain { get; set; }
                public bool asOutProxy { get; set; }
                public bool useDnsSrv { get; set; }
                public int serverPort { get; set; }
                public int sipPort { get; set; }
                public int rtpPort { get; set; }
                public bool overTcp { get; set; }
                public int registerTimeout { get; set; }
                public bool debugMode { get; set; }
            }

            public myaudio audio { get; set; }
            public class myaudio
            {
                /// <summary>
                /// The equalizer array always starts with three entries, so the three aliases below
                /// can index it.
                /// </summary>
                public myaudio() 
                {
                    speakerEqualizer = new short[3];
                }
                public short ringtoneVolume { get; set; }
                public short speakerVolume { get; set; }
                public short microphoneVolume { get; set; }

                /// <summary>
                /// The bass, mid and treble aliases map to indexes 0, 1 and 2 and are excluded from
                /// JSON, so only the array is exchanged. Deserialization replaces the array with
                /// whatever length the JSON has. With fewer than three elements, these accessors
                /// throw IndexOutOfRangeException.
                /// </summary>
                [JsonIgnoreAttribute]
                public short speakerEqualizerBass
                {
                    get
                    {
                        return this.speakerEqualizer[0];
                    }
                    set 
                    {
                        this.speakerEqualizer[0] = value;
                    }
                }

                [JsonIgnoreAttribute]
                public short speakerEqualizerMid
                {
                    get
                    {
                        return this.speakerEqualizer[1];
                    }
                    set
                    {
                        this.speakerEqualizer[1] = value;
                    }
                }

                [JsonIgnoreAttribute]
                public short speakerEqualizerTreble
                {
                    get
                    {
                        return this.speakerEqualizer[2];
                    }
                    set
                    {
                        this.speakerEqualizer[2] = value;
                    }
                }
                /// <summary>
                /// A public field, which Newtonsoft.Json serializes by default, so it carries the
                /// equalizer values to the device.
                /// </summary>
                public short[] speakerEqualizer;
                public short microphoneAgcMaxGain { get; set; }
                public short microphoneAgcThreshold { get; set; }
            }

            public myringtones ringtones { get; set; }
            public class myringtones
            {
                public short call { get; set; }
                public short doorbell { get; set; }
                public short floor { get; set; }
                public short repeat { get; set; }
                /// <summary>
                /// Pairs a groupId string with a ringtone number. The list is null until set.
                /// </summary>
                public List<mySipContactGroups> sipContactGroups { get; set; }
                public class mySipContactGroups
                {
                    public string groupId { get; set; }
                    public short ringtone { get; set; }
                }
            }

            public mydisplay display { get; set; }
            public class mydisplay
            {
                public string language { get; set; }
                public short contrast { get; set; }
                public short brightness { get; set; }
                public short turnOffTimeout { get; set; }
            }

            public mytimeDate timeDate { get; set; }
            public class mytimeDate
            {
                public string server { get; set; }
                public short zone { get; set; }
                public bool manual { get; set; }
                public bool autoDst {get ;set ;}
            }

            /// <summary>
            /// Excluded from JSON and false by default; only code outside this class sets it.
            /// </summary>
            [JsonIgnoreAttribute]
            public bool updateSipContacts = false;
        }
    }
    /// <summary>
    /// blockNumber and totalBlocks are shorts, so one update can number at most 32767 blocks. Both
    /// the block data and its checksum travel as strings.
    /// </summary>
    public class ipUpdate
    {
        public string updateBlock { get; set; }
        public short blockNumber { get; set; }
        public short totalBlocks { get; set; }
        public string checksum { get; set; }
    }

    /// <summary>
    /// Maps a JSON object whose single key "keys_" holds a list of strings.
    /// </summary>
    public class keyContainer
    {
        public List<string> keys_ { get; set; }
    }
}
