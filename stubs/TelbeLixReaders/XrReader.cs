// Stand-in for an XR400/440/480 RFID reader on the network. It serves the reader's HTTP interface (one request a
// connection, answered with a page and closed: login, reader tree and name, read points, date/time, NTP, polling,
// notification link, queryTags/queryEvents, writeTag (a tag ID written or locked), purge, commit) and the on-demand TCP byte stream (full-field
// reads, antenna parameter blocks, reader status, GPIO), framed as the client's ByteStreamTransport and
// OnDemandReader lay out packets. While polling is on it watches the field, queues tag events and notifies the
// client's listener (the link it was given); while input notification is on it reports input pin changes.
// Input files in $DEVICE_STUB_DIR, read at the time of use: tags.txt (the tags in the field, ant=N is the read
// point port, see Field.cs), inputs.txt (the input pin levels, pin 0 first, e.g. "100000").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TelbeLixReaders
{
    public sealed class XrReader : IDisposable
    {
        const int Ports = 4;
        private static readonly string[] portCodes = { "a0", "b0", "c0", "d0" };

        private readonly TcpListener http, tcp;
        private readonly List<Thread> threads = new List<Thread>();
        private readonly List<Socket> sockets = new List<Socket>();
        private volatile bool running = true;
        private readonly string user, password;

        private readonly object state = new object();
        private bool loggedIn;
        private string name = "XR-Reader", description = "Dock door", ntpServer = "";
        private readonly string serial = "XR0000123";
        private TimeSpan clockOffset = TimeSpan.Zero;
        private bool polling;
        private string hostLink;
        private readonly List<string> events = new List<string>();
        private readonly HashSet<string> visible = new HashSet<string>();
        private readonly int[,] paramBlocks = new int[Ports + 1, 5];
        private readonly bool[] active = { false, true, true, true, true };
        private byte outputs;
        private byte notifySelection;
        private int notifyInterval;

        public XrReader(string user, string password)
        {
            this.user = user;
            this.password = password;
            for (int p = 1; p <= Ports; p++)
            {
                paramBlocks[p, 0] = 316;   // read power (mW)
                paramBlocks[p, 1] = 316;   // write power
                paramBlocks[p, 2] = 4;     // Gen2
                paramBlocks[p, 3] = 0;
                paramBlocks[p, 4] = 1;
            }
            http = new TcpListener(IPAddress.Loopback, 0);
            http.Start();
            tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            Start(() => Accept(http, ServeHttp));
            Start(() => Accept(tcp, ServeTcp));
            Start(Watch);
        }

        public int HttpPort { get { return ((IPEndPoint)http.LocalEndpoint).Port; } }
        public int TcpPort { get { return ((IPEndPoint)tcp.LocalEndpoint).Port; } }
        public bool Polling { get { lock (state) return polling; } }
        /// <summary>The NTP server configured on the reader.</summary>
        public string NtpServer { get { lock (state) return ntpServer; } set { lock (state) ntpServer = value; } }
        /// <summary>The output pin levels the client set, bit n for pin n.</summary>
        public int Outputs { get { lock (state) return outputs; } }

        public void Dispose()
        {
            running = false;
            http.Stop();
            tcp.Stop();
            lock (sockets)
                foreach (Socket s in sockets)
                    try { s.Close(); } catch (Exception) { }
            foreach (Thread t in threads)
                t.Join(2000);
        }

        private void Start(ThreadStart body)
        {
            Thread t = new Thread(body) { IsBackground = true, Name = "XR stand-in" };
            threads.Add(t);
            t.Start();
        }

        private void Accept(TcpListener listener, Action<Socket> serve)
        {
            while (running)
            {
                Socket s;
                try { s = listener.AcceptSocket(); }
                catch (Exception) { return; }
                lock (sockets) sockets.Add(s);
                new Thread(() =>
                {
                    try { serve(s); }
                    catch (Exception) { }
                    finally
                    {
                        lock (sockets) sockets.Remove(s);
                        try { s.Close(); } catch (Exception) { }
                    }
                }) { IsBackground = true }.Start();
            }
        }

        // ---------------------------------------------------------------- HTTP

        private void ServeHttp(Socket s)
        {
            s.ReceiveTimeout = 5000;
            StringBuilder request = new StringBuilder();
            byte[] buffer = new byte[4096];
            while (request.ToString().IndexOf("\n\n") < 0 && request.ToString().IndexOf("\r\n\r\n") < 0)
            {
                int n = s.Receive(buffer);
                if (n <= 0)
                    break;
                request.Append(Encoding.UTF8.GetString(buffer, 0, n));
            }
            string line = request.ToString();
            int end = line.IndexOfAny(new[] { ' ', '\r', '\n' }, 4);
            string target = line.StartsWith("GET ") && end > 4 ? line.Substring(4, end - 4) : "/";
            string body;
            lock (state)
                body = Answer(target);
            byte[] page = Encoding.UTF8.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/html\r\nConnection: close\r\n\r\n" + body);
            s.Send(page);
            s.Shutdown(SocketShutdown.Both);
        }

        private static Dictionary<string, string> Query(string target)
        {
            Dictionary<string, string> q = new Dictionary<string, string>();
            int i = target.IndexOf('?');
            if (i < 0)
                return q;
            foreach (string part in target.Substring(i + 1).Split('&'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                    q[part.Substring(0, eq)] = Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
            }
            return q;
        }

        /// <summary>The status page the client scrapes: err=&lt;code&gt; in the redirect URL.</summary>
        private static string Status(int code)
        {
            return "<meta http-equiv=\"refresh\" content=\"0; URL=/status.html?err=" + code + "\"></head></html>";
        }

        /// <summary>A page without a status code, for commands the client takes as done unless told otherwise.</summary>
        private static string Done()
        {
            return "<html><body>Done</body></html>";
        }

        private string Answer(string target)
        {
            string path = target.Split('?')[0];
            Dictionary<string, string> q = Query(target);
            string oper;
            q.TryGetValue("oper", out oper);

            if (oper == "login")
            {
                if (!q.ContainsKey("name") || q["name"] != user)
                    return Status(17);
                if (!q.ContainsKey("pswd") || q["pswd"] != password)
                    return Status(28);
                loggedIn = true;
                return "<html><body>Welcome " + user + "</body></html>";
            }
            if (oper == "logout")
            {
                loggedIn = false;
                return "<html><body>Logged out</body></html>";
            }
            if (!loggedIn)
                return Status(18);

            switch (oper ?? path)
            {
                case "emitDevTree":
                    {
                        StringBuilder sb = new StringBuilder("<html><body><ul>");
                        sb.Append("<li><a href=\"/cgi-bin/readersPage\">Readers</a><a href=\"/cgi-bin/editReaderPage\">")
                          .Append(name).Append(" (SN:").Append(serial).Append(" Desc:").Append(description).Append(")</a><ol>");
                        for (int p = 1; p <= Ports; p++)
                            sb.Append("<li><a href=\"/cgi-bin/editReadPointPage?dev=reader&type=rp&rp=").Append(p - 1)
                              .Append("\">ReadPoint").Append(p).Append(" (Class:Area)</a></li>");
                        sb.Append("</ol></li>");
                        return sb.ToString();
                    }
                case "/cgi-bin/editReaderPage":
                    {
                        StringBuilder sb = new StringBuilder("<html><body><form><input type=\"radio\" name=\"singlePort\" value=\"1\" checked>");
                        for (int p = 1; p <= Ports; p++)
                            sb.Append("<a href=\"/cgi-bin/addReadPointPage?rport=").Append(p).Append("&status=").Append(active[p] ? 1 : 0)
                              .Append("\">ReadPoint").Append(p).Append(" (Zone:default Class:Area)</a>");
                        return sb.Append("</form></body></html>").ToString();
                    }
                case "emitActiveReadPoints":
                    {
                        StringBuilder sb = new StringBuilder("<html><body><select name=\"rp\">");
                        for (int p = 1; p <= Ports; p++)
                            if (active[p])
                                sb.Append("<option value=\"").Append(portCodes[p - 1]).Append("\">ReadPoint").Append(p).Append("</option>");
                        return sb.ToString();
                    }
                case "modReader":
                    name = q["name"];
                    description = q.ContainsKey("desc") ? q["desc"] : description;
                    return Status(0);
                case "modReadPoint":
                    {
                        int p = int.Parse(q["name"].Substring("ReadPoint".Length));
                        active[p] = q["disable"] != "1";
                        return Done();
                    }
                case "getDateTime":
                    return "<html><body><pre>\nDate: " + (DateTime.UtcNow + clockOffset).ToString("dd MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "\n</pre></body></html>";
                case "setDateTime":
                    {
                        DateTime t = DateTime.ParseExact(q["input"], "MMddHHmmyyyy.ss", CultureInfo.InvariantCulture);
                        clockOffset = t - DateTime.UtcNow;
                        return Done();
                    }
                case "ntpConfig":
                    ntpServer = q.ContainsKey("server") ? q["server"] : "";
                    return Status(3008);
                case "/cgi-bin/ntpConfigPage":
                    return "<html><body>SNTP Server Name or IP Address: <input name=\"server\" value='" + ntpServer + "'></body></html>";
                case "getVersion":
                    return "<html>\n<body>\nVersion:\n2.1.0";
                case "saveConfigFile":
                    return Status(3009);
                case "discardConfigChange":
                    return Status(3001);
                case "setHostLink":
                    hostLink = q["link"];
                    return Status(0);
                case "setNotifyOption":
                case "enableDevice":
                case "addReadPointClass":
                    return Status(0);
                case "startPolling":
                    polling = q.ContainsKey("onOff") && q["onOff"] == "1";
                    if (!polling)
                        visible.Clear();
                    return Status(polling ? 3004 : 3005);
                case "purgeAllTags":
                    events.Clear();
                    visible.Clear();
                    return "<Result><Error code=\"3008\"/></Result>";
                case "queryTags":
                    {
                        StringBuilder sb = new StringBuilder("<Tags>");
                        foreach (FieldTag t in Field.Tags())
                            if (t.Antenna >= 1 && t.Antenna <= Ports && active[t.Antenna])
                                sb.Append(TagXml(t, null));
                        return sb.Append("</Tags>").ToString();
                    }
                case "queryEvents":
                    {
                        StringBuilder sb = new StringBuilder("<Events>");
                        foreach (string e in events)
                            sb.Append(e);
                        events.Clear();
                        return sb.Append("</Events>").ToString();
                    }
                case "writeTag":
                    {
                        // A write programs the tag at the read point with the new ID; a lock locks the ID of the
                        // tag there that has that ID, and a locked ID is not written again (223).
                        List<FieldTag> tags = Field.Tags();
                        int port = Array.IndexOf(new[] { "A0", "B0", "C0", "D0" }, q.ContainsKey("antenna") ? q["antenna"] : "") + 1;
                        bool locking = q.ContainsKey("lockId");
                        FieldTag target0 = tags.Find(t => (port == 0 || t.Antenna == port) &&
                                                          (!locking || string.Equals(t.EpcHex, q["id"], StringComparison.OrdinalIgnoreCase)));
                        if (target0 == null)
                            return Status(110);
                        if (locking)
                            target0.Locked = true;
                        else if (q.ContainsKey("writeId"))
                        {
                            if (target0.Locked)
                                return Status(223);
                            target0.Epc = FieldTag.FromHex(q["id"]);
                        }
                        Field.Save(tags);
                        return Status(3008);
                    }
                default:
                    return Status(0);
            }
        }

        private static string TagXml(FieldTag t, string eventCode)
        {
            long seconds = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            return "<Tag raw=\"" + t.EpcHex + "\" RPL=\"ReadPoint" + t.Antenna + "\" ap=\"2\" time=\"" + seconds.ToString("x") + "\"" +
                   (eventCode == null ? "" : " event=\"" + eventCode + "\"") + "/>";
        }

        /// <summary>While polling: tag events (0 = new, 1 = gone) and a notification to the host link.</summary>
        private void Watch()
        {
            byte lastInputs = 0;
            bool inputsKnown = false;
            DateTime nextInputs = DateTime.Now;
            while (running)
            {
                Thread.Sleep(100);
                string link = null;
                lock (state)
                {
                    if (polling && hostLink != null)
                    {
                        HashSet<string> now = new HashSet<string>();
                        foreach (FieldTag t in Field.Tags())
                        {
                            if (t.Antenna < 1 || t.Antenna > Ports || !active[t.Antenna])
                                continue;
                            string key = t.EpcHex + "/" + t.Antenna;
                            now.Add(key);
                            if (!visible.Contains(key))
                                events.Add(TagXml(t, "0"));
                        }
                        foreach (string key in visible)
                            if (!now.Contains(key))
                            {
                                string[] k = key.Split('/');
                                events.Add(TagXml(new FieldTag { Epc = FieldTag.FromHex(k[0]), Antenna = int.Parse(k[1]) }, "1"));
                            }
                        visible.Clear();
                        visible.UnionWith(now);
                        if (events.Count > 0)
                            link = hostLink;
                    }
                    if (notifySelection != 0 && DateTime.Now >= nextInputs)
                    {
                        nextInputs = DateTime.Now.AddMilliseconds(Math.Max(1, notifyInterval) * 100);
                        byte inputs = Inputs();
                        if (inputsKnown && ((inputs ^ lastInputs) & notifySelection) != 0)
                            SendToClients(Packet(67, inputs, new byte[0], false)); // the pin bitmap in byte 5
                        lastInputs = inputs;
                        inputsKnown = true;
                    }
                    else if (notifySelection == 0)
                        inputsKnown = false;
                }
                if (link != null)
                    Notify(link);
            }
        }

        private void Notify(string link)
        {
            try
            {
                Uri uri = new Uri(link);
                using (TcpClient client = new TcpClient(uri.Host, uri.Port))
                {
                    client.ReceiveTimeout = 5000;
                    NetworkStream stream = client.GetStream();
                    byte[] request = Encoding.ASCII.GetBytes("POST / HTTP/1.0\r\n\r\n");
                    stream.Write(request, 0, request.Length);
                    byte[] buffer = new byte[1024];
                    while (stream.Read(buffer, 0, buffer.Length) > 0) { }
                }
            }
            catch (Exception)
            {
            }
        }

        private static byte Inputs()
        {
            string text = Field.Input("inputs.txt");
            byte bits = 0;
            for (int i = 0; text != null && i < text.Length && i < 6; i++)
                if (text[i] == '1')
                    bits |= (byte)(1 << i);
            return bits;
        }

        // ---------------------------------------------------------------- TCP byte stream

        private readonly List<Socket> tcpClients = new List<Socket>();

        private void SendToClients(byte[] packet)
        {
            lock (tcpClients)
                foreach (Socket s in tcpClients)
                    try { lock (s) s.Send(packet); } catch (Exception) { }
        }

        private void ServeTcp(Socket s)
        {
            lock (tcpClients) tcpClients.Add(s);
            try
            {
                NetworkStream stream = new NetworkStream(s);
                while (running)
                {
                    byte[] head = Field.ReadExactly(stream, 3);
                    if (head == null)
                        return;
                    byte[] rest = Field.ReadExactly(stream, head[2] + 1 - 3);
                    if (rest == null)
                        return;
                    byte[] command = new byte[head[2] + 1];
                    head.CopyTo(command, 0);
                    rest.CopyTo(command, 3);
                    List<byte[]> reply;
                    lock (state)
                        reply = Execute(command);
                    lock (s)
                        foreach (byte[] packet in reply)
                            s.Send(packet);
                }
            }
            finally
            {
                lock (tcpClients) tcpClients.Remove(s);
            }
        }

        /// <summary>0x01, node 0, length - 1, opcode, flags (bit 0: more follow), status, payload, checksum.</summary>
        private static byte[] Packet(int opcode, int status, byte[] payload, bool more)
        {
            byte[] p = new byte[7 + payload.Length];
            p[0] = 1;
            p[2] = (byte)(p.Length - 1);
            p[3] = (byte)opcode;
            p[4] = (byte)(more ? 1 : 0);
            p[5] = (byte)status;
            payload.CopyTo(p, 6);
            int sum = 0;
            for (int i = 0; i < p.Length - 1; i++)
                sum += p[i];
            p[p.Length - 1] = (byte)sum;
            return p;
        }

        private List<byte[]> Execute(byte[] c)
        {
            int op = c[3];
            byte[] a = new byte[c.Length - 6];
            Array.Copy(c, 5, a, 0, a.Length);
            List<byte[]> reply = new List<byte[]>();
            switch (op)
            {
                case 20: // GET_READER_STATUS: version, reset status, the four antenna status words, serial number
                    {
                        List<byte> p = new List<byte> { 2, 1, 0, 0, 1, 1, 1, 1 };
                        p.AddRange(Encoding.ASCII.GetBytes(serial));
                        reply.Add(Packet(op, 0, p.ToArray(), false));
                        break;
                    }
                case 36: // GET_PARAM_BLOCK
                    {
                        int port = a[0];
                        if (port < 1 || port > Ports)
                        {
                            reply.Add(Packet(op, 1, new byte[0], false));
                            break;
                        }
                        reply.Add(Packet(op, 0, new[] { (byte)port,
                            (byte)(paramBlocks[port, 0] >> 8), (byte)paramBlocks[port, 0],
                            (byte)(paramBlocks[port, 1] >> 8), (byte)paramBlocks[port, 1],
                            (byte)paramBlocks[port, 2], (byte)paramBlocks[port, 3], (byte)paramBlocks[port, 4] }, false));
                        break;
                    }
                case 35: // SET_PARAM_BLOCK
                    {
                        int port = a[0];
                        if (port < 1 || port > Ports)
                        {
                            reply.Add(Packet(op, 1, new byte[0], false));
                            break;
                        }
                        paramBlocks[port, 0] = (a[1] << 8) | a[2];
                        paramBlocks[port, 1] = (a[3] << 8) | a[4];
                        paramBlocks[port, 2] = a[5];
                        paramBlocks[port, 3] = a[6];
                        paramBlocks[port, 4] = a[7];
                        reply.Add(Packet(op, 0, new byte[0], false));
                        break;
                    }
                case 39: // SET_SYSTEM_PARAMETER: 1 = antenna status (port, active), 2 = antenna check
                    if (a[0] == 1 && a[1] >= 1 && a[1] <= Ports)
                        active[a[1]] = a[2] != 0;
                    reply.Add(Packet(op, 0, new byte[0], false));
                    break;
                case 34: // READ_FULL_FIELD: one packet a tag, then a last empty one
                    {
                        int port = a[0];
                        foreach (FieldTag t in Field.Tags())
                            if (t.Antenna == port)
                            {
                                List<byte> rec = new List<byte> { 2, (byte)t.Epc.Length };
                                rec.AddRange(t.Epc);
                                reply.Add(Packet(op, 0, rec.ToArray(), true));
                            }
                        reply.Add(Packet(op, 0, new byte[0], false));
                        break;
                    }
                case 64: // GET_PIN_LEVELS
                    reply.Add(Packet(op, 0, new[] { Inputs(), outputs }, false));
                    break;
                case 65: // SET_OUTPUT_PINS: selected, values
                    outputs = (byte)((outputs & ~a[0]) | (a[1] & a[0]));
                    reply.Add(Packet(op, 0, new byte[0], false));
                    break;
                case 66: // NOTIFY_INPUT_PIN_CHANGE: selected, interval (100 ms units)
                    notifySelection = a[0];
                    notifyInterval = a[1];
                    reply.Add(Packet(op, 0, new byte[0], false));
                    break;
                default:
                    reply.Add(Packet(op, 0xFF, new byte[0], false));
                    break;
            }
            return reply;
        }
    }
}
