// Stand-in for one IP intercom device (indoor or outdoor station), for running and
// testing the program on machines without devices. It listens for the program's UDP
// multicast discovery message, connects back to its secure WebSocket server and answers
// GET/PUT requests from the resources of a JSON data file kept in memory.
// Usage: device.exe indoor.json [--old]   (--old: answer discovery on port 9998 only)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;

namespace device
{
    public class Device
    {
        const string Group = "239.255.255.239";
        const int DiscoveryPort = 32001;

        readonly string dataFile;
        readonly bool oldDevice;
        readonly object sync = new object();
        Dictionary<string, JToken> data = new Dictionary<string, JToken>();
        readonly SortedDictionary<int, byte[]> blocks = new SortedDictionary<int, byte[]>();
        Socket udp;
        Thread udpThread;
        WebSocket ws;
        volatile bool connected, connecting, stopping;

        public Device(string dataFile, bool oldDevice = false)
        {
            this.dataFile = dataFile;
            this.oldDevice = oldDevice;
        }

        public event Action<string> Log;
        public bool Connected { get { return connected; } }
        public long FirmwareLength { get; private set; }
        public string FirmwareMd5 { get; private set; }

        void Write(string line)
        {
            Console.WriteLine("[device " + Path.GetFileNameWithoutExtension(dataFile) + (oldDevice ? " old" : "") + "] " + line);
            var log = Log;
            if (log != null) log(line);
        }

        void Load()
        {
            var obj = JObject.Parse(File.ReadAllText(dataFile));
            var d = new Dictionary<string, JToken>();
            foreach (var p in obj.Properties()) d[p.Name] = p.Value;
            lock (sync) data = d;
            Write("loaded " + d.Count + " resources from " + dataFile);
        }

        public void Start()
        {
            stopping = false;
            Load();
            udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            udp.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            var group = IPAddress.Parse(Group);
            try { udp.Bind(new IPEndPoint(group, DiscoveryPort)); }
            catch (SocketException) { udp.Bind(new IPEndPoint(IPAddress.Any, DiscoveryPort)); } // Windows: no bind to a group
            bool joined = false;
            foreach (var itf in new[] { IPAddress.Any, IPAddress.Loopback })
            {
                try
                {
                    udp.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(group, itf));
                    joined = true;
                }
                catch (SocketException e) { if (!joined) Write("join " + Group + " on " + itf + " failed: " + e.Message); }
            }
            udpThread = new Thread(Listen) { IsBackground = true, Name = "discovery" };
            udpThread.Start();
            Write("listening for discovery on " + Group + ":" + DiscoveryPort + " (answers port " + (oldDevice ? 9998 : 9997) + ")");
        }

        public void Stop()
        {
            stopping = true;
            if (udp != null) udp.Close();
            var w = ws;
            if (w != null && w.ReadyState == WebSocketState.Open) w.Close();
            connected = false;
            if (udpThread != null) udpThread.Join(2000);
        }

        void Listen()
        {
            var buf = new byte[4096];
            while (!stopping)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n;
                try { n = udp.ReceiveFrom(buf, ref from); }
                catch (Exception e) { if (!stopping) Write("udp receive failed: " + e.Message); return; }
                try
                {
                    var msg = JObject.Parse(Encoding.ASCII.GetString(buf, 0, n));
                    int port = (int?)msg["devicePort"] ?? 0;
                    string ip = (string)msg["deviceIpAddr"];
                    Write("discovery from " + from + ": " + ip + ":" + port);
                    if (port != (oldDevice ? 9998 : 9997) || connected || connecting || string.IsNullOrEmpty(ip)) continue;
                    Connect("wss://" + ip + ":" + port + "/");
                }
                catch (Exception e) { Write("discovery message ignored: " + e.Message); }
            }
        }

        void Connect(string url)
        {
            connecting = true;
            try
            {
                Write("connecting to " + url);
                var w = new WebSocket(url);
                w.Log.Output = (d, f) => { };
                w.SslConfiguration.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                w.OnClose += (s, e) => { connected = false; Write("connection closed (" + e.Code + ")"); };
                w.OnError += (s, e) => Write("websocket error: " + e.Message);
                w.OnMessage += (s, e) => OnMessage(w, e);
                ws = w;
                w.Connect();
                if (w.ReadyState != WebSocketState.Open) { Write("connect to " + url + " failed"); return; }
                JToken info = Get("/maintenance/deviceInfo") ?? new JObject();
                Send(w, Message("/registration", true, "PUT", null, new JObject
                {
                    ["articleNumber"] = info["articleNumber"],
                    ["serialNumber"] = info["serialNumber"]
                }));
                connected = w.ReadyState == WebSocketState.Open;
                Write("connected, registration sent");
            }
            catch (Exception e) { Write("connect to " + url + " failed: " + e.Message); }
            finally { connecting = false; }
        }

        static JObject Message(string resource, bool isRequest, string operation, JObject status, JToken payload)
        {
            var header = new JObject { ["resource"] = resource, ["isRequest"] = isRequest, ["operation"] = operation };
            if (status != null) header["status"] = status;
            var m = new JObject { ["HEADER"] = header };
            if (payload != null) m["PAYLOAD"] = payload;
            return m;
        }

        static JObject Status(int code, string message) { return new JObject { ["code"] = code, ["message"] = message }; }

        void Send(WebSocket w, JObject m) { w.Send(m.ToString(Formatting.None)); }

        void OnMessage(WebSocket w, MessageEventArgs e)
        {
            try
            {
                if (!e.IsText) return;
                var m = JObject.Parse(e.Data);
                var h = m["HEADER"] as JObject;
                if (h == null || h["isRequest"] == null || h["isRequest"].Type != JTokenType.Boolean || !(bool)h["isRequest"]) return;
                string res = (string)h["resource"] ?? "", op = (string)h["operation"] ?? "", par = (string)h["parameter"];
                JToken payload = m["PAYLOAD"];
                Write(op + " " + res + (par != null ? " (" + par + ")" : ""));
                if (res == "/fromServer/firmwareUpdate" && (op == "PATCH" || op == "PUT")) { Firmware(w, res, op, par, payload); return; }
                if (res == "/maintenance/reboot" && op == "PUT") { Reboot(w, res, op, par); return; }
                if (op == "GET")
                {
                    JToken v = Get(res);
                    Send(w, v == null ? Message(res, false, op, Status(1, "not found"), null) : Message(res, false, op, Status(0, "ok"), v));
                }
                else if (op == "PUT")
                {
                    Put(res, payload);
                    Send(w, Message(res, false, op, Status(0, "ok"), null));
                }
                else Send(w, Message(res, false, op, Status(1, "unsupported operation"), null));
            }
            catch (Exception ex) { Write("message failed: " + ex.Message); }
        }

        void Firmware(WebSocket w, string res, string op, string par, JToken payload)
        {
            var parts = (par ?? "").Split('/');
            int i, n;
            if (parts.Length < 2 || !int.TryParse(parts[0].Trim(), out i) || !int.TryParse(parts[1].Trim(), out n))
            {
                Send(w, Message(res, false, op, Status(1, "bad parameter"), null));
                return;
            }
            byte[] block = payload is JArray ? payload.Select(t => (byte)(int)t).ToArray() : new byte[0];
            lock (sync)
            {
                if (op == "PATCH") blocks.Clear();
                blocks[i] = block;
            }
            Send(w, Message(res, false, op, Status(0, "ok"), null));
            if (i != n) return;
            byte[] image;
            lock (sync) image = blocks.Values.SelectMany(b => b).ToArray();
            using (var md5 = MD5.Create())
                FirmwareMd5 = string.Concat(md5.ComputeHash(image).Select(b => b.ToString("x2")));
            FirmwareLength = image.Length;
            Write("firmware image: " + image.Length + " bytes, md5 " + FirmwareMd5);
            Send(w, Message("/maintenance/firmwareUpdate", false, "PUT", Status(0, "ok"), null));
        }

        void Reboot(WebSocket w, string res, string op, string par)
        {
            Write(par == "2" ? "reboot with factory settings" : "reboot");
            if (par == "2") Load();
            Send(w, Message(res, false, op, Status(0, "ok"), null));
            // close from another thread: Close() inside OnMessage waits for the receive loop
            new Thread(() => { try { w.Close(); } catch (Exception) { } connected = false; }) { IsBackground = true }.Start();
        }

        // What a GET on path would answer (null if nothing).
        public JToken Get(string path)
        {
            lock (sync)
            {
                path = path.TrimEnd('/');
                if (path.EndsWith("/keys_"))
                {
                    string prefix = path.Substring(0, path.Length - 6);
                    var keys = ChildKeys(prefix).ToList();
                    JToken self;
                    if (keys.Count == 0 && data.TryGetValue(prefix, out self) && self is JObject)
                        keys = ((JObject)self).Properties().Select(p => p.Name).ToList();
                    keys.Sort(StringComparer.Ordinal);
                    return new JObject { ["keys_"] = new JArray(keys) };
                }
                JToken v;
                if (data.TryGetValue(path, out v)) return v.DeepClone();
                if (ChildKeys(path).Any())
                {
                    var o = new JObject();
                    foreach (var k in ChildKeys(path)) o[k] = Get(path + "/" + k);
                    return o;
                }
                // path inside a stored object, e.g. /settings/sipAccounts/_0
                for (int cut = path.LastIndexOf('/'); cut > 0; cut = path.LastIndexOf('/', cut - 1))
                {
                    if (!data.TryGetValue(path.Substring(0, cut), out v)) continue;
                    foreach (var seg in path.Substring(cut + 1).Split('/'))
                        v = v is JObject ? v[seg] : null;
                    return v == null ? null : v.DeepClone();
                }
                return null;
            }
        }

        // Distinct next segments of the stored paths below prefix.
        IEnumerable<string> ChildKeys(string prefix)
        {
            string p = prefix + "/";
            return data.Keys.Where(k => k.StartsWith(p, StringComparison.Ordinal) && k.Length > p.Length)
                       .Select(k => k.Substring(p.Length).Split('/')[0]).Distinct().OrderBy(k => k, StringComparer.Ordinal).ToList();
        }

        public void Put(string path, JToken payload)
        {
            lock (sync)
            {
                path = path.TrimEnd('/');
                payload = payload == null ? JValue.CreateNull() : payload.DeepClone();
                if (!data.ContainsKey(path) && payload is JObject && ChildKeys(path).Any())
                {
                    foreach (var p in ((JObject)payload).Properties()) Put(path + "/" + p.Name, p.Value);
                    return;
                }
                if (!data.ContainsKey(path))
                {
                    // inside a stored object: change that object
                    for (int cut = path.LastIndexOf('/'); cut > 0; cut = path.LastIndexOf('/', cut - 1))
                    {
                        JToken v;
                        if (!data.TryGetValue(path.Substring(0, cut), out v)) continue;
                        var segs = path.Substring(cut + 1).Split('/');
                        for (int i = 0; i < segs.Length - 1 && v is JObject; i++)
                            v = v[segs[i]] as JObject ?? (v[segs[i]] = new JObject());
                        if (v is JObject) { v[segs[segs.Length - 1]] = payload; return; }
                        break;
                    }
                }
                data[path] = payload;
            }
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: device.exe <data.json> [--old]"); return 2; }
            string file = args[0];
            if (!File.Exists(file)) file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args[0]);
            if (!File.Exists(file)) { Console.Error.WriteLine("data file not found: " + args[0]); return 2; }
            var device = new Device(file, args.Skip(1).Contains("--old"));
            var exit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; exit.Set(); };
            device.Start();
            if (!Console.IsInputRedirected)
                new Thread(() => { while (Console.ReadLine() != null) { } exit.Set(); }) { IsBackground = true }.Start();
            exit.WaitOne();
            device.Stop();
            return 0;
        }
    }
}
