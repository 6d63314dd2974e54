// Stand-in for the MPR RFID module of the TelbeLix handheld readers (RD5000, MC9090), the radio that the device
// API drives over its COM port. It runs on the master side of a pseudo-terminal; PortName is the terminal that
// stands for the COM port (map it in comports.txt for the coredll comm stand-in). It speaks the frames of
// 023's MPRFrame/MPRCommands: reader info, Gen2 inventory, read, write, lock, kill, block permalock, select
// records; a reply is InProgress frames (one tag record each) closed by a Complete frame, or one Error frame.
// Reads, at each command, from $DEVICE_STUB_DIR:
//   tags.txt      the tags in the field, one a line: "epc=HEX [tid=HEX] [user=HEX] [access=HEX8] [kill=HEX8]
//                 [ant=0|1] [rssi=N] [i=N q=N] [lock=HEX] [killed=1] [pl<bank>=HEX]"; writes, locks, kills and
//                 permalocks change the tag's line, as they change the tag.
//   mprmodule.txt the module's identity, "key=value" lines: model, serial, hardware, date, maker, firmware (MM.mm),
//                 bootloader (MM.mm), power (min-max dBm), silent (any value: no answer to tag operations).
//                 Defaults: an MPR7000, firmware 01.05, power 18-30.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Stubs
{
    /// <summary>
    /// Emulates the module on a background thread that polls the pseudo-terminal every 50 ms and
    /// collects the bytes it reads. From them it cuts frames laid out as 0x55, a code, a big-endian
    /// 16-bit length, the payload, and then one check byte that is the XOR of the code and every
    /// payload byte; a frame whose check byte does not match is dropped and answered with an Error
    /// frame. Reader info, the select-record list (at most four records) and tag commands are
    /// answered from the two text files, which are read again for each command. Tag changes are
    /// written back to tags.txt at once, and replies use the same frame layout with a status in
    /// place of the code.
    /// </summary>
    public sealed class MprModule : IDisposable
    {
        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] private static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr n);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr n);
        [DllImport("libc", SetLastError = true)] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern int poll(ref PollFd fds, uint n, int timeout);

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd { public int fd; public short events; public short revents; }

        private const byte Sof = 0x55, InProgress = 1, Complete = 0, Error = 0xFF;
        private const int SelectListSize = 4;

        private readonly int master;
        private readonly Thread thread;
        private volatile bool stop;
        private readonly List<byte[]> selectRecords = new List<byte[]>();
        private readonly List<byte> input = new List<byte>();
        private int channel;

        /// <summary>The terminal that stands for the module's COM port.</summary>
        public string PortName { get; }

        /// <summary>How many select records the module holds.</summary>
        public int SelectRecordCount { get { lock (selectRecords) return selectRecords.Count; } }

        public MprModule()
        {
            master = posix_openpt(2 | 0x100); // O_RDWR | O_NOCTTY
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("No pseudo-terminal: " + Marshal.GetLastWin32Error());
            PortName = Marshal.PtrToStringAnsi(ptsname(master));
            thread = new Thread(Run) { IsBackground = true, Name = "MPR module" };
            thread.Start();
        }

        public void Dispose()
        {
            stop = true;
            thread.Join();
            close(master);
        }

        private void Run()
        {
            byte[] buf = new byte[512];
            while (!stop)
            {
                PollFd p = new PollFd { fd = master, events = 1 };
                if (poll(ref p, 1, 50) <= 0 || (p.revents & 1) == 0)
                {
                    if (p.revents != 0) Thread.Sleep(20); // no reader side open yet
                    continue;
                }
                long n = (long)read(master, buf, (IntPtr)buf.Length);
                if (n <= 0) { Thread.Sleep(20); continue; }
                input.AddRange(buf.Take((int)n));
                byte code;
                byte[] payload;
                while (TakeFrame(out code, out payload))
                    Answer(code, payload);
            }
        }

        private bool TakeFrame(out byte code, out byte[] payload)
        {
            code = 0; payload = null;
            int start = input.IndexOf(Sof);
            if (start < 0) { input.Clear(); return false; }
            input.RemoveRange(0, start);
            if (input.Count < 4) return false;
            int len = (input[2] << 8) | input[3];
            if (input.Count < 5 + len) return false;
            code = input[1];
            payload = input.Skip(4).Take(len).ToArray();
            byte sum = code;
            foreach (byte b in payload) sum ^= b;
            bool ok = sum == input[4 + len];
            input.RemoveRange(0, 5 + len);
            if (!ok) { Send(Error, 0xF1); return false; }
            return true;
        }

        private void Send(byte status, params byte[] payload)
        {
            List<byte> f = new List<byte> { Sof, status, (byte)(payload.Length >> 8), (byte)payload.Length };
            f.AddRange(payload);
            byte sum = status;
            foreach (byte b in payload) sum ^= b;
            f.Add(sum);
            byte[] a = f.ToArray();
            write(master, a, (IntPtr)a.Length);
        }

        private void Answer(byte code, byte[] p)
        {
            try
            {
                switch (code)
                {
                    case 0x01: Send(Complete, ReaderInfo()); break;
                    case 0x20:
                        lock (selectRecords)
                        {
                            if (selectRecords.Count >= SelectListSize) { Send(Error, 0xA1); break; }
                            selectRecords.Add(p);
                            Send(Complete, (byte)(selectRecords.Count - 1));
                        }
                        break;
                    case 0x21:
                        lock (selectRecords)
                        {
                            if (p[0] == 0xFF) selectRecords.Clear();
                            else if (p[0] < selectRecords.Count) selectRecords.RemoveAt(p[0]);
                            else { Send(Error, 0xA2); break; }
                            Send(Complete);
                        }
                        break;
                    case 0x10: case 0x11: case 0x12: case 0x13: case 0x14: case 0x15:
                        TagOperation(code, p);
                        break;
                    default: Send(Error, 0xFE); break;
                }
            }
            catch (IndexOutOfRangeException)
            {
                Send(Error, 0xF1); // InsufficientData
            }
        }

        // ---------- the module's identity ----------

        private static Dictionary<string, string> Settings()
        {
            Dictionary<string, string> d = new Dictionary<string, string>
            {
                { "model", "MPR7000" }, { "serial", "000000000001" }, { "hardware", "HW 1.0" }, { "date", "20060101" },
                { "maker", "MPR module" }, { "firmware", "01.05" }, { "bootloader", "01.00" }, { "power", "18-30" }
            };
            string path = StubFile("mprmodule.txt");
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) d[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            return d;
        }

        private static byte[] ReaderInfo()
        {
            Dictionary<string, string> s = Settings();
            List<byte> b = new List<byte>();
            b.AddRange(Field(s["model"], 8));
            b.AddRange(Field(s["serial"], 12));
            b.AddRange(Field(s["hardware"], 8));
            b.AddRange(Field(s["date"], 8));
            b.AddRange(Field(s["maker"], 16));
            b.AddRange(s["firmware"].Split('.').Select(x => Convert.ToByte(x, 16)));
            b.AddRange(s["bootloader"].Split('.').Select(x => Convert.ToByte(x, 16)));
            return b.ToArray();
        }

        private static byte[] Field(string text, int size)
        {
            return Encoding.ASCII.GetBytes(text.PadRight(size).Substring(0, size));
        }

        // ---------- tags ----------

        private sealed class Tag
        {
            public int Line;
            public Dictionary<string, string> Keys = new Dictionary<string, string>();
            public string Get(string k, string d = "") { string v; return Keys.TryGetValue(k, out v) ? v : d; }
            public byte[] Bytes(string k) { return Hex(Get(k)); }
            public uint Password(string k) { return Convert.ToUInt32(Get(k, "0"), 16); }
            public int Lock { get { return Convert.ToInt32(Get("lock", "0"), 16); } }
        }

        private static string StubFile(string name)
        {
            string dir = Environment.GetEnvironmentVariable("DEVICE_STUB_DIR");
            return Path.Combine(string.IsNullOrEmpty(dir) ? "." : dir, name);
        }

        private static List<Tag> LoadTags(out string[] lines)
        {
            string path = StubFile("tags.txt");
            lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            List<Tag> tags = new List<Tag>();
            for (int i = 0; i < lines.Length; i++)
            {
                string l = lines[i].Trim();
                if (l.Length == 0 || l.StartsWith("#")) continue;
                Tag t = new Tag { Line = i };
                foreach (string kv in l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int eq = kv.IndexOf('=');
                    if (eq > 0) t.Keys[kv.Substring(0, eq).ToLowerInvariant()] = kv.Substring(eq + 1);
                }
                tags.Add(t);
            }
            return tags;
        }

        private static void SaveTag(string[] lines, Tag t)
        {
            lines[t.Line] = string.Join(" ", t.Keys.Select(kv => kv.Key + "=" + kv.Value));
            File.WriteAllLines(StubFile("tags.txt"), lines);
        }

        private static byte[] Hex(string s)
        {
            byte[] b = new byte[s.Length / 2];
            for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(s.Substring(2 * i, 2), 16);
            return b;
        }

        private static string ToHex(IEnumerable<byte> b)
        {
            return string.Concat(b.Select(x => x.ToString("X2")));
        }

        /// <summary>A memory bank of the tag: 0 kill and access passwords, 1 CRC, PC and EPC, 2 TID, 3 user.</summary>
        private static byte[] Bank(Tag t, int bank)
        {
            switch (bank)
            {
                case 0: return BitConverter.GetBytes(t.Password("kill")).Reverse().Concat(BitConverter.GetBytes(t.Password("access")).Reverse()).ToArray();
                case 1:
                    byte[] epc = t.Bytes("epc");
                    ushort pc = (ushort)((epc.Length / 2) << 11);
                    // In Gen2, words 0 and 1 of the EPC bank are StoredCRC and PC. Here the CRC is
                    // left at zero instead of the CRC-16 a real tag holds, and the PC carries only
                    // the EPC length in words in its top five bits, e.g. a 12-byte EPC gives 6 <<
                    // 11 = 0x3000.
                    return new byte[] { 0, 0, (byte)(pc >> 8), (byte)pc }.Concat(epc).ToArray();
                case 2: return t.Bytes("tid");
                default: return t.Bytes("user");
            }
        }

        private static void SetBank(Tag t, int bank, byte[] data)
        {
            switch (bank)
            {
                case 0:
                    t.Keys["kill"] = ToHex(data.Take(4));
                    t.Keys["access"] = ToHex(data.Skip(4).Take(4));
                    break;
                case 1:
                    int words = ((data[2] << 8) | data[3]) >> 11;
                    t.Keys["epc"] = ToHex(data.Skip(4).Take(2 * words).Concat(new byte[2 * words]).Take(2 * words));
                    break;
                case 2: t.Keys["tid"] = ToHex(data); break;
                default: t.Keys["user"] = ToHex(data); break;
            }
        }

        /// <summary>Gen2 lock bits (10, kill pwd to user): a bank's pair is pwd-protected and permalocked.</summary>
        private static bool Protected(Tag t, int bank, uint password)
        {
            int shift = bank == 0 ? 8 : 6 - 2 * bank;
            int bits = (t.Lock >> shift) & 3;
            if (bits == 0) return false;
            return (bits & 1) != 0 && (bits & 2) != 0 || password != t.Password("access");
        }

        private void TagOperation(byte code, byte[] p)
        {
            Dictionary<string, string> s = Settings();
            if (s.ContainsKey("silent")) return;
            string[] power = s["power"].Split('-');
            int antenna = p[0], tx = p[1], select = p[2];
            if (antenna > 1 || (code == 0x11 || code == 0x12) && p[10] > 3) { Send(Error, 0xF0); return; }
            if (tx < int.Parse(power[0]) || tx > int.Parse(power[1])) { Send(Error, 0xF3); return; }
            if (code == 0x12 && p.Length < 16 + 2 * p[13]) { Send(Error, 0xF1); return; }
            bool rssi = (select & 0x80) != 0, phase = !rssi && (select & 0x40) != 0;
            channel = (channel + 7) % 50;
            string[] lines;
            List<Tag> field = LoadTags(out lines).Where(t => t.Get("killed") != "1" && int.Parse(t.Get("ant", "0")) == antenna).ToList();
            foreach (Tag t in field)
            {
                List<byte> record = new List<byte>();
                byte[] epc = t.Bytes("epc");
                record.Add((byte)((epc.Length / 2) | (rssi ? 0x80 : 0) | (phase ? 0x40 : 0)));
                record.AddRange(new byte[] { 0, 0 });
                record.AddRange(epc);
                if (code != 0x10)
                {
                    byte[] data;
                    byte status = Access(code, p, t, lines, out data);
                    record.Add(status);
                    record.Add((byte)(data.Length >> 8));
                    record.Add((byte)data.Length);
                    record.AddRange(data);
                }
                if (rssi) record.AddRange(U16(int.Parse(t.Get("rssi", "1000"))));
                if (phase) record.AddRange(U16(int.Parse(t.Get("i", t.Get("rssi", "1000")))).Concat(U16(int.Parse(t.Get("q", "0")))));
                Send(InProgress, record.ToArray());
            }
            List<byte> summary = new List<byte>();
            summary.AddRange(U16(field.Count));
            summary.AddRange(U16(field.Count + 1));
            summary.AddRange(new byte[6]);
            summary.AddRange(U16(1));
            if (rssi || phase) summary.AddRange(U16(channel));
            Send(Complete, summary.ToArray());
        }

        private static byte[] U16(int v) { return new[] { (byte)(v >> 8), (byte)v }; }

        /// <summary>Runs an access command on one tag; returns the tag's status (0 done, 3 memory overrun, 4 locked or wrong password).</summary>
        private static byte Access(byte code, byte[] p, Tag t, string[] lines, out byte[] data)
        {
            data = new byte[0];
            uint password = (uint)(p[6] << 24 | p[7] << 16 | p[8] << 8 | p[9]);
            if (code != 0x14 && t.Password("access") != 0 && password != t.Password("access")) return 4;
            switch (code)
            {
                case 0x11:
                case 0x12:
                {
                    int bank = p[10], ptr = 2 * ((p[11] << 8) | p[12]), count = 2 * p[13];
                    byte[] memory = Bank(t, bank);
                    if (code == 0x11)
                    {
                        if (count == 0) count = Math.Max(0, memory.Length - ptr);
                        if (ptr + count > memory.Length) return 3;
                        if (bank == 0 && Protected(t, 0, password)) return 4;
                        data = memory.Skip(ptr).Take(count).ToArray();
                        return 0;
                    }
                    if (ptr + count > (bank == 1 ? 4 + 62 : memory.Length)) return 3;
                    if (Protected(t, bank, password)) return 4;
                    byte[] written = memory.Concat(new byte[Math.Max(0, ptr + count - memory.Length)]).ToArray();
                    Array.Copy(p, 16, written, ptr, count);
                    SetBank(t, bank, written);
                    SaveTag(lines, t);
                    return 0;
                }
                case 0x13:
                {
                    int mask = (p[10] << 8) | p[11], action = (p[12] << 8) | p[13];
                    t.Keys["lock"] = ((t.Lock & ~mask) | (action & mask)).ToString("X3");
                    SaveTag(lines, t);
                    return 0;
                }
                case 0x14:
                {
                    uint kill = (uint)(p[6] << 24 | p[7] << 16 | p[8] << 8 | p[9]);
                    if (kill == 0 || kill != t.Password("kill")) return 4;
                    t.Keys["killed"] = "1";
                    SaveTag(lines, t);
                    return 0;
                }
                default:
                {
                    int lockIt = p[10], bank = p[11], range = p[14];
                    string key = "pl" + bank;
                    if (lockIt == 0)
                    {
                        data = Hex(t.Get(key, new string('0', 4 * range))).Take(2 * range).ToArray();
                        return 0;
                    }
                    byte[] old = Hex(t.Get(key, "")), mask = p.Skip(15).Take(2 * range).ToArray();
                    t.Keys[key] = ToHex(mask.Select((b, i) => (byte)(b | (i < old.Length ? old[i] : 0))));
                    SaveTag(lines, t);
                    return 0;
                }
            }
        }
    }
}
