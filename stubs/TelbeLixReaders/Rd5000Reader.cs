// Stand-in for an RD5000 RFID reader on the network: the LLRP-style TCP protocol (all fields little-endian,
// headers bit-packed) the TelbeLix client sends and parses. It answers every request with the mapped response
// type and the same message id, keeps ROSpecs, access specs, the antenna configuration, the RFID module state,
// the sensors and its clock, pushes tag reports while an ROSpec with a periodic start trigger runs, sends
// sensor events while a sensor is on, and a keep-alive message every 5 s.
// Input files in $DEVICE_STUB_DIR, read at the time of use: tags.txt (the tags in the field, see Field.cs),
// proximity.txt (a proximity reading, a number), motion.txt (a motion reading, "x y z").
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
    public sealed class Rd5000Reader : IDisposable
    {
        const int VendorId = 1001;
        const int ErrRfidDisabled = 1, ErrTagNotFound = 3;

        private readonly TcpListener listener;
        private readonly Thread acceptThread;
        private volatile bool running = true;
        private readonly List<Socket> clients = new List<Socket>();

        // Reader state, kept across connections.
        private readonly object state = new object();
        private readonly Dictionary<uint, uint> roSpecPeriods = new Dictionary<uint, uint>();
        private readonly HashSet<uint> startedSpecs = new HashSet<uint>();
        private readonly Dictionary<uint, byte[]> accessSpecs = new Dictionary<uint, byte[]>();
        private byte[] antennaConfig = DefaultAntennaConfig();
        private bool rfidModule = true;
        private int proximityInterval = -1, motionInterval = -1;
        private TimeSpan clockOffset = TimeSpan.Zero;

        public Rd5000Reader()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "RD5000 stand-in" };
            acceptThread.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void Dispose()
        {
            running = false;
            listener.Stop();
            lock (clients)
                foreach (Socket s in clients)
                    try { s.Close(); } catch (Exception) { }
            acceptThread.Join(2000);
        }

        private void AcceptLoop()
        {
            while (running)
            {
                Socket s;
                try { s = listener.AcceptSocket(); }
                catch (Exception) { return; }
                lock (clients) clients.Add(s);
                new Thread(() => Serve(s)) { IsBackground = true, Name = "RD5000 stand-in connection" }.Start();
            }
        }

        private sealed class Connection
        {
            public Socket Socket;
            public readonly object WriteLock = new object();
            public uint EventId = 0x80000000;
            public volatile bool Open = true;
            public ushort LastProximity = 0xFFFF;
            public string LastMotion;
        }

        private void Serve(Socket s)
        {
            Connection c = new Connection { Socket = s };
            Thread pusher = new Thread(() => Push(c)) { IsBackground = true, Name = "RD5000 stand-in events" };
            pusher.Start();
            try
            {
                NetworkStream stream = new NetworkStream(s);
                while (running)
                {
                    byte[] header = Field.ReadExactly(stream, 8);
                    if (header == null)
                        break;
                    int type = BitConverter.ToUInt16(header, 0) >> 6;
                    int length = BitConverter.ToUInt16(header, 2);
                    uint id = BitConverter.ToUInt32(header, 4);
                    byte[] body = Field.ReadExactly(stream, Math.Max(0, length - 8));
                    if (body == null)
                        break;
                    byte[] message = new byte[8 + body.Length];
                    Array.Copy(header, message, 8);
                    Array.Copy(body, 0, message, 8, body.Length);
                    Send(c, Handle(type, id, message));
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                c.Open = false;
                lock (clients) clients.Remove(s);
                try { s.Close(); } catch (Exception) { }
            }
        }

        private static void Send(Connection c, byte[] message)
        {
            if (message == null)
                return;
            lock (c.WriteLock)
                c.Socket.Send(message);
        }

        private byte[] Handle(int type, uint id, byte[] m)
        {
            lock (state)
            {
                switch (type)
                {
                    case 1: // GET_READER_CAPABILITIES
                        return Message(11, id, Capabilities());
                    case 2: // GET_READER_CONFIG
                        return Message(12, id, antennaConfig);
                    case 3: // SET_READER_CONFIG: the antenna properties and configurations, kept as sent
                        antennaConfig = Slice(m, 8, m.Length - 8);
                        return Message(13, id, null);
                    case 20: // ADD_ROSPEC: id, and the period of a periodic start trigger
                        {
                            uint spec = BitConverter.ToUInt32(m, 12);
                            uint period = 0;
                            if (m.Length >= 40 && m[28] == 2 && (BitConverter.ToUInt16(m, 32) >> 6) == 53)
                                period = BitConverter.ToUInt32(m, 36);
                            roSpecPeriods[spec] = period;
                            return Message(30, id, null);
                        }
                    // In LLRP, a ROSpec id of 0 deletes every ROSpec, and an id that was never
                    // added gets an error. In this stub, 0 removes only an entry keyed 0, and any
                    // id gets a success reply.
                    case 21: // DELETE_ROSPEC
                        roSpecPeriods.Remove(BitConverter.ToUInt32(m, 8));
                        startedSpecs.Remove(BitConverter.ToUInt32(m, 8));
                        return Message(31, id, null);
                    // LLRP starts only a ROSpec that was added and enabled, and answers any other
                    // id with an error. This stub puts any id in the started set, whether or not
                    // it was added, and fails only while the RFID module is off.
                    case 22: // START_ROSPEC
                        if (!rfidModule) return Error(32, id, ErrRfidDisabled);
                        startedSpecs.Add(BitConverter.ToUInt32(m, 8));
                        return Message(32, id, null);
                    case 23: // STOP_ROSPEC
                        startedSpecs.Remove(BitConverter.ToUInt32(m, 8));
                        return Message(33, id, null);
                    // ENABLE_ROSPEC keeps no enabled state in this stub and accepts any id. A
                    // ROSpec therefore never has to be enabled before START_ROSPEC, unlike in
                    // LLRP.
                    case 24: // ENABLE_ROSPEC
                        if (!rfidModule) return Error(34, id, ErrRfidDisabled);
                        return Message(34, id, null);
                    // An LLRP reader answers GET_ROSPECS with each ROSpec it holds. This stub
                    // always answers with an empty body, however many ROSpecs were added.
                    case 26: // GET_ROSPECS
                        return Message(37, id, null);
                    case 40: // ADD_ACCESSSPEC
                        accessSpecs[BitConverter.ToUInt32(m, 12)] = Slice(m, 8, m.Length - 8);
                        return Message(50, id, null);
                    // In LLRP, an AccessSpec id of 0 deletes every AccessSpec. Here it removes
                    // only an entry keyed 0, and a missing id still gets a success reply.
                    case 41: // DELETE_ACCESSSPEC
                        accessSpecs.Remove(BitConverter.ToUInt32(m, 8));
                        return Message(51, id, null);
                    case 42: // ENABLE_ACCESSSPEC: a write is carried out now, on the first tag the spec selects
                        return EnableAccessSpec(id, BitConverter.ToUInt32(m, 8));
                    // The id is ignored and no disabled state is kept. A disabled spec still
                    // drives ENABLE_ACCESSSPEC writes and access reports here, whereas an LLRP
                    // reader stops executing a disabled AccessSpec.
                    case 43: // DISABLE_ACCESSSPEC
                        return Message(53, id, null);
                    case 60: // GET_REPORT: 1 = inventory, 2 = access (read) report
                        if (!rfidModule) return Error(61, id, ErrRfidDisabled);
                        if (m[8] == 2)
                            return AccessReport(id, BitConverter.ToUInt32(m, 12));
                        return TagReport(id, BitConverter.ToUInt32(m, 12));
                    case 1023:
                        return Custom(id, m);
                    // An LLRP reader answers an unsupported message with an ERROR_MESSAGE. This
                    // stub replies with the request's own type number and a bare status code.
                    default:
                        return Error(type, id, 109);
                }
            }
        }

        private byte[] Custom(uint id, byte[] m)
        {
            int subtype = BitConverter.ToUInt16(m, 12);
            byte[] status = null;
            switch (subtype)
            {
                case 0: // SET_PROXIMITY_SENSOR: on, interval
                    proximityInterval = m[14] != 0 ? Math.Max(50, BitConverter.ToInt32(m, 15)) : -1;
                    break;
                case 2: // SET_MOTION_SENSOR
                    motionInterval = m[14] != 0 ? Math.Max(50, BitConverter.ToInt32(m, 15)) : -1;
                    break;
                case 4: // SET_RFID_MODULE
                    rfidModule = m[14] != 0;
                    if (!rfidModule)
                        startedSpecs.Clear();
                    break;
                case 6: // GET_RFID_MODULE_STATUS
                    status = new[] { (byte)(rfidModule ? 1 : 0) };
                    break;
                case 12: // GET_READ_MODE_STATUS: true while an autonomous (periodic) ROSpec runs
                    status = new[] { (byte)(Autonomous() ? 1 : 0) };
                    break;
                case 14: // GET_READER_TIME
                    status = TimeStamp(DateTime.Now + clockOffset);
                    break;
                case 16: // SET_READER_TIME: a time stamp parameter, its text at bytes 12..30
                    {
                        string text = Encoding.ASCII.GetString(m, 14 + 12, 19);
                        DateTime t = DateTime.ParseExact(text, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                        clockOffset = t - DateTime.Now;
                        break;
                    }
                case 8:  // SET_MASK
                case 10: // CLOSE_CONNECTION
                    break;
                default:
                    return Error(1023, id, 109);
            }
            List<byte> body = new List<byte>(BitConverter.GetBytes(VendorId));
            body.AddRange(BitConverter.GetBytes((ushort)(subtype + 1)));
            if (status != null)
                body.AddRange(status);
            return Message(1023, id, body.ToArray());
        }

        private bool Autonomous()
        {
            foreach (uint spec in startedSpecs)
            {
                uint period;
                if (roSpecPeriods.TryGetValue(spec, out period) && period > 0)
                    return true;
            }
            return false;
        }

        private byte[] EnableAccessSpec(uint id, uint specId)
        {
            if (!rfidModule)
                return Error(52, id, ErrRfidDisabled);
            byte[] spec;
            if (!accessSpecs.TryGetValue(specId, out spec))
                return Error(52, id, 101);
            Op op = ParseOp(spec);
            if (op.Write)
            {
                List<FieldTag> tags = Field.Tags();
                FieldTag target = tags.Find(t => Selects(spec, t));
                if (target == null)
                    return Error(52, id, ErrTagNotFound);
                target.Write(op.Bank, op.WordPointer, op.Data);
                Field.Save(tags);
            }
            return Message(52, id, null);
        }

        /// <summary>
        /// Whether an access spec selects a tag: its antenna ID (u16 at 8; 0 = every antenna), and the target tag
        /// parameter of its tag spec (header, bank, match (3 bytes), u16 bit pointer, u16 mask length in bits, mask,
        /// data): an empty mask selects every tag, else the tag whose bank bits under the mask equal the data, or
        /// differ from it when match is off.
        /// </summary>
        private static bool Selects(byte[] spec, FieldTag tag)
        {
            int antenna = BitConverter.ToUInt16(spec, 8);
            if (antenna != 0 && antenna != tag.Antenna)
                return false;
            int p = 12 + 8 + 4 + 4;
            int bits = BitConverter.ToUInt16(spec, p + 10), pointer = BitConverter.ToUInt16(spec, p + 8);
            int data = p + 12 + (BitConverter.ToUInt16(spec, p + 2) - 16) / 2;
            byte[] mem = tag.Bank(spec[p + 4] & 3);
            bool equal = true;
            for (int i = 0, at = pointer; i < bits; i++, at++)
            {
                int bit = at / 8 < mem.Length ? (mem[at / 8] >> (7 - at % 8)) & 1 : 0;
                if (((spec[p + 12 + i / 8] >> (7 - i % 8)) & 1) == 1 && bit != ((spec[data + i / 8] >> (7 - i % 8)) & 1))
                    equal = false;
            }
            return bits == 0 || equal == ((spec[p + 5] & 1) != 0);
        }

        private sealed class Op
        {
            public bool Write;
            public int Bank, WordPointer, WordCount;
            public byte[] Data;
        }

        /// <summary>
        /// AccessSpec parameter: header, u32 id, u16 antenna, u8 protocol, u8 state, stop trigger (8 bytes), then the
        /// access command: header, tag spec parameter, op spec parameter (header, u32 op id 1 = write / 2 = read,
        /// then the read parameter {bank (4), u16 count, u16 pointer, u32 password} or the write parameter
        /// {bank (4), u16 pointer, u16 count, data, u32 password}).
        /// </summary>
        private static Op ParseOp(byte[] spec)
        {
            int command = 12 + 8;
            int tagSpecLength = BitConverter.ToUInt16(spec, command + 4 + 2);
            int opSpec = command + 4 + tagSpecLength;
            int opLength = BitConverter.ToUInt16(spec, opSpec + 2);
            Op op = new Op();
            op.Write = BitConverter.ToUInt32(spec, opSpec + 4) == 1;
            int p = opSpec + 8;
            int pLength = BitConverter.ToUInt16(spec, p + 2);
            op.Bank = spec[p + 4] & 3;
            if (op.Write)
            {
                op.WordPointer = BitConverter.ToUInt16(spec, p + 8);
                op.WordCount = BitConverter.ToUInt16(spec, p + 10);
                op.Data = Slice(spec, p + 12, pLength - 16);
            }
            else
            {
                op.WordCount = BitConverter.ToUInt16(spec, p + 8);
                op.WordPointer = BitConverter.ToUInt16(spec, p + 10);
            }
            return op;
        }

        private byte[] TagReport(uint id, uint specId)
        {
            List<FieldTag> tags = Field.Tags();
            if (tags.Count == 0)
                return Message(61, id, null);
            List<byte> reports = new List<byte>();
            foreach (FieldTag t in tags)
            {
                List<byte> report = new List<byte>();
                report.AddRange(Param(114, Concat(new[] { (byte)2 }, t.Epc)));
                report.AddRange(TimeStamp(DateTime.Now + clockOffset));
                List<byte> props = new List<byte>(BitConverter.GetBytes(specId));
                props.AddRange(new byte[8]);
                props.AddRange(BitConverter.GetBytes((ushort)t.Antenna));
                props.AddRange(new byte[2]);
                report.AddRange(Param(115, props.ToArray()));
                reports.AddRange(Param(113, report.ToArray()));
            }
            return Message(61, id, Param(112, reports.ToArray()));
        }

        private byte[] AccessReport(uint id, uint specId)
        {
            byte[] spec;
            if (!accessSpecs.TryGetValue(specId, out spec))
                return Error(61, id, 101);
            Op op = ParseOp(spec);
            List<FieldTag> tags = Field.Tags();
            if (tags.Count == 0)
                return Message(61, id, null);
            List<byte> body = new List<byte>(BitConverter.GetBytes(specId));
            body.AddRange(BitConverter.GetBytes((uint)tags.Count));
            foreach (FieldTag t in tags)
            {
                body.AddRange(Param(114, Concat(new[] { (byte)2 }, t.Epc)));
                byte[] read = Param(225, Concat(new byte[4], t.Read(op.Bank, op.WordPointer, op.WordCount)));
                body.AddRange(Param(224, Concat(BitConverter.GetBytes(2u), read)));
            }
            return Message(61, id, Param(113, body.ToArray()));
        }

        /// <summary>Keep-alive, sensor events and the reports of a running autonomous ROSpec.</summary>
        private void Push(Connection c)
        {
            DateTime nextKeepAlive = DateTime.Now.AddSeconds(5), nextReport = DateTime.Now;
            DateTime nextProximity = DateTime.Now, nextMotion = DateTime.Now;
            try
            {
                while (running && c.Open)
                {
                    Thread.Sleep(50);
                    DateTime now = DateTime.Now;
                    byte[] report = null, proximity = null, motion = null;
                    lock (state)
                    {
                        if (Autonomous() && now >= nextReport)
                        {
                            nextReport = now.AddMilliseconds(500);
                            if (Field.Tags().Count > 0)
                                report = TagReport(c.EventId++, 2);
                        }
                        if (proximityInterval > 0 && now >= nextProximity)
                        {
                            nextProximity = now.AddMilliseconds(proximityInterval);
                            string text = Field.Input("proximity.txt");
                            ushort value;
                            if (text != null && ushort.TryParse(text, out value) && value != c.LastProximity)
                            {
                                c.LastProximity = value;
                                proximity = SensorEvent(c.EventId++, 0, new[] { value });
                            }
                        }
                        if (motionInterval > 0 && now >= nextMotion)
                        {
                            nextMotion = now.AddMilliseconds(motionInterval);
                            string text = Field.Input("motion.txt");
                            if (text != null && text != c.LastMotion)
                            {
                                string[] xyz = text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                                c.LastMotion = text;
                                motion = SensorEvent(c.EventId++, 1, new[] { ushort.Parse(xyz[0]), ushort.Parse(xyz[1]), ushort.Parse(xyz[2]) });
                            }
                        }
                    }
                    Send(c, report);
                    Send(c, proximity);
                    Send(c, motion);
                    // LLRP sends KEEPALIVE messages only as a KeepaliveSpec in the reader
                    // configuration sets them. Here one goes out every 5 s on each open
                    // connection, whatever SET_READER_CONFIG carried.
                    if (now >= nextKeepAlive)
                    {
                        nextKeepAlive = now.AddSeconds(5);
                        Send(c, Message(62, c.EventId++, null)); // KEEPALIVE
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static byte[] SensorEvent(uint id, uint subtype, ushort[] values)
        {
            List<byte> body = new List<byte>(BitConverter.GetBytes((uint)VendorId));
            body.AddRange(BitConverter.GetBytes(subtype));
            foreach (ushort v in values)
                body.AddRange(BitConverter.GetBytes(v));
            return Message(63, id, Param(1023, body.ToArray()));
        }

        private static byte[] Capabilities()
        {
            List<byte> b = new List<byte>();
            b.AddRange(BitConverter.GetBytes((ushort)2));   // antennas
            b.Add(3);                                       // can set antenna properties, has a UTC clock
            b.Add(0);
            b.AddRange(Fixed("Stand-in Readers", 16));
            b.AddRange(Fixed("RD5000", 8));
            b.AddRange(Param(11, Encoding.ASCII.GetBytes("2.1.0")));
            b.AddRange(Param(14, new byte[4]));            // no GPIs, no GPOs
            for (ushort a = 1; a <= 2; a++)
                b.AddRange(Param(13, Concat(BitConverter.GetBytes(a), new byte[] { 1 })));
            b.AddRange(Encoding.ASCII.GetBytes("RD5K000123"));
            return Param(10, b.ToArray());
        }

        /// <summary>Two antenna property parameters (connected) and two antenna configurations (25 dBm, Gen2).</summary>
        private static byte[] DefaultAntennaConfig()
        {
            List<byte> b = new List<byte>();
            for (ushort a = 1; a <= 2; a++)
            {
                List<byte> p = new List<byte> { 1, 0 };
                p.AddRange(BitConverter.GetBytes(a));
                p.AddRange(new byte[2]);
                p.AddRange(BitConverter.GetBytes(0f));
                b.AddRange(Param(94, p.ToArray()));
            }
            for (ushort a = 1; a <= 2; a++)
            {
                List<byte> p = new List<byte>(BitConverter.GetBytes(a));
                p.AddRange(new byte[2]);
                p.AddRange(Param(96, new byte[4]));
                p.AddRange(Param(97, Concat(new byte[4], BitConverter.GetBytes((ushort)25), new byte[2])));
                p.Add(4);
                b.AddRange(Param(95, p.ToArray()));
            }
            return b.ToArray();
        }

        /// <summary>UTCTimeStamp parameter as the client lays it out: 31 bytes, its length field says 12.</summary>
        private static byte[] TimeStamp(DateTime t)
        {
            List<byte> b = new List<byte>(BitConverter.GetBytes((ushort)(1 << 6)));
            b.AddRange(BitConverter.GetBytes((ushort)12));
            b.AddRange(BitConverter.GetBytes((ulong)t.Ticks));
            b.AddRange(Encoding.ASCII.GetBytes(t.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture)));
            return b.ToArray();
        }

        private static byte[] Fixed(string s, int n)
        {
            byte[] b = new byte[n];
            Encoding.ASCII.GetBytes(s, 0, Math.Min(n, s.Length), b, 0);
            return b;
        }

        private static byte[] Message(int type, uint id, byte[] body)
        {
            int length = 8 + (body == null ? 0 : body.Length);
            byte[] m = new byte[length];
            BitConverter.GetBytes((ushort)((1 << 3) | (type << 6))).CopyTo(m, 0);
            BitConverter.GetBytes((ushort)length).CopyTo(m, 2);
            BitConverter.GetBytes(id).CopyTo(m, 4);
            if (body != null)
                body.CopyTo(m, 8);
            return m;
        }

        private static byte[] Error(int type, uint id, uint code)
        {
            return Message(type, id, BitConverter.GetBytes(code));
        }

        private static byte[] Param(int type, byte[] body)
        {
            return Concat(BitConverter.GetBytes((ushort)(type << 6)), BitConverter.GetBytes((ushort)(4 + body.Length)), body);
        }

        private static byte[] Concat(params byte[][] parts)
        {
            List<byte> b = new List<byte>();
            foreach (byte[] p in parts)
                b.AddRange(p);
            return b.ToArray();
        }

        private static byte[] Slice(byte[] b, int at, int count)
        {
            byte[] r = new byte[Math.Max(0, count)];
            Array.Copy(b, at, r, 0, r.Length);
            return r;
        }
    }
}
