// Stand-in part shared by the reader stand-ins: the tags in the reader's field, and the reading of input files and client streams.
// Reads $DEVICE_STUB_DIR/tags.txt at the time of each call: one tag a line,
//   <EPC hex> [ant=<antenna>] [user=<hex>] [tid=<hex>] [locked=1]
// (antenna defaults to 1; locked=1: the tag's ID is locked). A write or lock rewrites the tag's line, as the tag
// itself keeps what was written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TelbeLixReaders
{
    public sealed class FieldTag
    {
        public byte[] Epc = new byte[0];
        public int Antenna = 1;
        public byte[] User = new byte[0];
        public byte[] Tid = new byte[0];
        public bool Locked;

        /// <summary>Tag memory by bank: 0 reserved (passwords), 1 EPC (CRC, PC, EPC), 2 TID, 3 user.</summary>
        public byte[] Bank(int bank)
        {
            switch (bank)
            {
                case 0: return new byte[8];
                case 1:
                    byte[] b = new byte[4 + Epc.Length];
                    int pc = (Epc.Length / 2) << 11;
                    b[2] = (byte)(pc >> 8);
                    b[3] = (byte)pc;
                    Array.Copy(Epc, 0, b, 4, Epc.Length);
                    return b;
                case 2: return Tid;
                default: return User;
            }
        }

        /// <summary>Reads count words from wordPointer; words past the end of the bank read as 0.</summary>
        public byte[] Read(int bank, int wordPointer, int count)
        {
            byte[] mem = Bank(bank);
            byte[] data = new byte[count * 2];
            for (int i = 0; i < data.Length; i++)
            {
                int at = wordPointer * 2 + i;
                data[i] = at < mem.Length ? mem[at] : (byte)0;
            }
            return data;
        }

        /// <summary>Writes data at wordPointer of a bank (EPC bank: word 2 is the first EPC word).</summary>
        public void Write(int bank, int wordPointer, byte[] data)
        {
            if (bank == 1)
                Epc = Splice(Epc, (wordPointer - 2) * 2, data);
            else if (bank == 2)
                Tid = Splice(Tid, wordPointer * 2, data);
            else if (bank == 3)
                User = Splice(User, wordPointer * 2, data);
        }

        private static byte[] Splice(byte[] mem, int at, byte[] data)
        {
            if (at < 0)
                at = 0;
            byte[] result = new byte[Math.Max(mem.Length, at + data.Length)];
            Array.Copy(mem, result, mem.Length);
            Array.Copy(data, 0, result, at, data.Length);
            return result;
        }

        public string EpcHex { get { return Hex(Epc); } }

        public static string Hex(byte[] b)
        {
            return BitConverter.ToString(b).Replace("-", "");
        }

        public static byte[] FromHex(string s)
        {
            byte[] b = new byte[s.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(s.Substring(i * 2, 2), 16);
            return b;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(EpcHex);
            sb.Append(" ant=").Append(Antenna);
            if (User.Length > 0) sb.Append(" user=").Append(Hex(User));
            if (Tid.Length > 0) sb.Append(" tid=").Append(Hex(Tid));
            if (Locked) sb.Append(" locked=1");
            return sb.ToString();
        }
    }

    public static class Field
    {
        private static readonly object gate = new object();

        public static string Dir
        {
            get { return Environment.GetEnvironmentVariable("DEVICE_STUB_DIR") ?? "."; }
        }

        private static string TagFile { get { return Path.Combine(Dir, "tags.txt"); } }

        /// <summary>The tags now in the field (all antennas).</summary>
        public static List<FieldTag> Tags()
        {
            lock (gate)
            {
                List<FieldTag> tags = new List<FieldTag>();
                if (!File.Exists(TagFile))
                    return tags;
                foreach (string raw in File.ReadAllLines(TagFile))
                {
                    string[] parts = raw.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 0 || parts[0].StartsWith("#"))
                        continue;
                    FieldTag t = new FieldTag { Epc = FieldTag.FromHex(parts[0]) };
                    for (int i = 1; i < parts.Length; i++)
                    {
                        string[] kv = parts[i].Split('=');
                        if (kv.Length != 2) continue;
                        if (kv[0] == "ant") t.Antenna = int.Parse(kv[1]);
                        else if (kv[0] == "user") t.User = FieldTag.FromHex(kv[1]);
                        else if (kv[0] == "tid") t.Tid = FieldTag.FromHex(kv[1]);
                        else if (kv[0] == "locked") t.Locked = kv[1] == "1";
                    }
                    tags.Add(t);
                }
                return tags;
            }
        }

        /// <summary>Stores the tags back (after a write to or lock of one of them).</summary>
        public static void Save(List<FieldTag> tags)
        {
            lock (gate)
            {
                StringBuilder sb = new StringBuilder();
                foreach (FieldTag t in tags)
                    sb.Append(t).Append('\n');
                File.WriteAllText(TagFile, sb.ToString());
            }
        }

        /// <summary>Reads count bytes of a client's stream, or null if the client closes it first.</summary>
        public static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        /// <summary>Reads a text input file of the stand-ins, or null if it is not there.</summary>
        public static string Input(string name)
        {
            string path = Path.Combine(Dir, name);
            try { return File.Exists(path) ? File.ReadAllText(path).Trim() : null; }
            catch (IOException) { return null; }
        }
    }
}
