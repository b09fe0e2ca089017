/*
 * One message between the program and a device, as JSON: HEADER names the resource, the
 * direction, the operation and, in answers, the status; PAYLOAD holds the resource's JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace websocket_sharp_server
{
    public class apiMessage
    {
        public apiMessage() { HEADER = new myHeader(); }

        /// <summary>
        /// A message on resource for the session id, which stays in the program.
        /// </summary>
        public apiMessage(string id, string resource) : this()
        {
            this.id = id;
            HEADER.resource = resource;
        }

        [JsonIgnoreAttribute]
        public string id;

        public myHeader HEADER { get; set; }
        public JToken PAYLOAD { get; set; }

        /// <summary>
        /// The part of a firmware block's parameter after "i/n": the index of the file sent.
        /// </summary>
        public string getProgress(long fileIndex)
        {
            return "/" + fileIndex;
        }

        public class myHeader
        {
            public string resource { get; set; }
            public bool isRequest { get; set; }
            public string operation { get; set; }
            public string parameter { get; set; }
            public myStatus status { get; set; }
        }

        public class myStatus
        {
            public int code { get; set; }
            public string message { get; set; }
        }
    }

    /// <summary>
    /// The UDP discovery message: the address and port on which devices reach the program.
    /// </summary>
    public class discoveryMessage
    {
        public int devicePort { get; set; }
        public string deviceIpAddr { get; set; }
    }

    /// <summary>
    /// A device in lb_devices: its session id and its name articleNumber:serialNumber.
    /// </summary>
    public class listboxitem
    {
        public string id;
        public string name;
        public string idString() { return id; }
        public override string ToString() { return name; }
    }

    public class myEnums
    {
        public enum devicetyps { device = 0, cameradevice = 1 }
    }
}
