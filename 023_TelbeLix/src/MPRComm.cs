/*
 * Drives the serial link to the MPR module through Windows CE's file and comm calls. Callers
 * construct it with a port name and a decimal baud-rate string, call Open, then appModeSetup or
 * blModeSetup, since setup reads the comm state of the open handle and throws without one. Frames
 * then go out through SendBytes and replies come back through readFrame. readFrame finds the start
 * byte, reads the three-byte header and then the payload plus checksum against one shared
 * deadline, and returns an MPRFrame marked valid or not; Dispose closes the handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace TelbeLix
{
    /// <summary>
    /// The serial link to the MPR module: the COM port opened through coredll's file and comm calls
    /// (8 data bits, no parity, one stop bit, RTS and DTR on), frames written whole, and replies read
    /// frame by frame within a timeout.
    /// </summary>
    internal class MPRComm : IDisposable
    {
        /// <summary>
        /// Mirrors the native DCB. Its bit fields are packed into the single Flags word, so Setup
        /// sets them by shifting.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DCB
        {
            public uint DCBlength;
            public uint BaudRate;
            public uint Flags;
            public ushort wReserved;
            public ushort XonLim;
            public ushort XoffLim;
            public byte ByteSize;
            public byte Parity;
            public byte StopBits;
            public byte XonChar;
            public byte XoffChar;
            public byte ErrorChar;
            public byte EofChar;
            public byte EvtChar;
            public ushort wReserved1;
        }

        /// <summary>
        /// Read sets only ReadTotalTimeoutConstant and leaves the rest zero, so each ReadFile
        /// returns once its buffer is full or that many milliseconds have passed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct COMMTIMEOUTS
        {
            public uint ReadIntervalTimeout;
            public uint ReadTotalTimeoutMultiplier;
            public uint ReadTotalTimeoutConstant;
            public uint WriteTotalTimeoutMultiplier;
            public uint WriteTotalTimeoutConstant;
        }

        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint OPEN_EXISTING = 3;
        private const uint PURGE_TXCLEAR = 0x0004;
        private const uint PURGE_RXCLEAR = 0x0008;
        /// <summary>
        /// This is what CreateFile returns on failure. handle_ starts at it, so before Open IsOpen
        /// is false and Dispose closes nothing.
        /// </summary>
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        [DllImport("coredll.dll", EntryPoint = "CreateFileW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,
            uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool ReadFile(IntPtr hFile, byte[] lpBuffer, int nNumberOfBytesToRead, out int lpNumberOfBytesRead, IntPtr lpOverlapped);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool WriteFile(IntPtr hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, out int lpNumberOfBytesWritten, IntPtr lpOverlapped);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool GetCommState(IntPtr hFile, ref DCB lpDCB);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SetCommState(IntPtr hFile, ref DCB lpDCB);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SetCommTimeouts(IntPtr hFile, ref COMMTIMEOUTS lpCommTimeouts);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool PurgeComm(IntPtr hFile, uint dwFlags);
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        private string portName_;
        private uint baudRate_;
        private IntPtr handle_ = INVALID_HANDLE_VALUE;

        /// <summary>
        /// uint.Parse throws on text that is not a number within the uint range, so a bad baud rate
        /// fails here before any port is opened.
        /// </summary>
        public MPRComm(string portName, string baudRate)
        {
            portName_ = portName;
            baudRate_ = uint.Parse(baudRate);
        }

        public bool IsOpen
        {
            get { return handle_ != INVALID_HANDLE_VALUE; }
        }

        public string PortSetting
        {
            // For example, port "COM1" and baud "115200" give "COM1:115200,8,N,1".
            get { return portName_ + ":" + baudRate_ + ",8,N,1"; }
        }

        public void Open()
        {
            // Windows CE device names end in a colon, for example "COM1:". Share mode 0 asks for
            // exclusive access, and OPEN_EXISTING is used because a port can only be opened, not
            // created.
            handle_ = CreateFile(portName_ + ":", GENERIC_READ | GENERIC_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
            if (handle_ == INVALID_HANDLE_VALUE)
            {
                throw new CommPortException("Cannot open " + portName_ + ", error " + Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Sets the line for the application: the port's speed, 8N1, RTS and DTR on, empty buffers.
        /// </summary>
        public void appModeSetup()
        {
            Setup(baudRate_);
        }

        /// <summary>
        /// Sets the line for the bootloader, which runs at 115200, then holds the module in it: boot line up
        /// while the reset line is pulsed.
        /// </summary>
        public void blModeSetup()
        {
            // Setup runs first because it purges both buffers. Doing it before the reset pulse
            // means nothing the module sends after the reset is thrown away.
            Setup(115200);
            SerialIO.SetBootloadLine(true);
            SerialIO.SetResetLine(true);
            SerialIO.SetResetLine(false);
        }

        private void Setup(uint baudRate)
        {
            DCB dcb = new DCB();
            // DCBlength must be set before GetCommState. Reading the state first keeps the fields
            // not set below, such as the XON/XOFF limits and characters, as the driver had them.
            dcb.DCBlength = (uint)Marshal.SizeOf(dcb);
            if (!GetCommState(handle_, ref dcb))
            {
                throw new CommPortException("GetCommState failed, error " + Marshal.GetLastWin32Error());
            }
            dcb.BaudRate = baudRate;
            // fBinary, DTR control enable (bits 4-5), RTS control (bits 12-13).
            dcb.Flags = 0x0001 | (1u << 4) | ((uint)RTSControlFlows.enable << 12);
            dcb.ByteSize = 8;
            dcb.Parity = (byte)ParityValue.none;
            dcb.StopBits = (byte)StopBitsValue.one;
            if (!SetCommState(handle_, ref dcb))
            {
                throw new CommPortException("SetCommState failed, error " + Marshal.GetLastWin32Error());
            }
            // Discards stale bytes in both directions, so a later readFrame sees only what arrives
            // after setup.
            PurgeComm(handle_, PURGE_TXCLEAR | PURGE_RXCLEAR);
        }

        public void SendBytes(byte[] data)
        {
            int written;
            // A short write counts as a failure, just as a failed call does.
            if (!WriteFile(handle_, data, data.Length, out written, IntPtr.Zero) || written != data.Length)
            {
                throw new CommPortException("Write to " + portName_ + " failed, error " + Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// Reads one frame: bytes before the start byte are skipped, then the header, payload and checksum
        /// are read. A frame whose checksum does not match comes back with isValid false.
        /// </summary>
        /// <exception cref="TimeoutException">no whole frame within the time</exception>
        public MPRFrame readFrame(UInt32 millisecondTimeout)
        {
            // One deadline covers the whole frame, not each read. Unchecked int arithmetic keeps
            // deadline - TickCount correct even when TickCount wraps.
            int deadline = Environment.TickCount + (int)millisecondTimeout;
            byte[] one = new byte[1];
            do
            {
                Read(one, deadline);
            } while (one[0] != MPRFrame.StartOfFrame);
            // The header holds the code byte, then the payload length high byte and low byte.
            byte[] header = new byte[3];
            Read(header, deadline);
            // One extra byte is read for the checksum. For example, length bytes 0x00 0x05 give 5,
            // so 6 bytes are read and the last is the checksum; a length of 0 reads just the
            // checksum.
            byte[] rest = new byte[Helpers.b2us(header[1], header[2]) + 1];
            Read(rest, deadline);
            byteList payload = new byteList(rest, 0, rest.Length - 1);
            // A checksum mismatch is not thrown but reported through isValid, leaving the decision
            // to the caller.
            bool valid = MPRFrame.Checksum(header[0], payload) == rest[rest.Length - 1];
            return new MPRFrame(header[0], payload, valid);
        }

        /// <summary>
        /// ReadFile may return fewer bytes than asked for when its timeout expires, so this loops
        /// and gives each call only the time left. For example, with 1000 ms to the deadline, if
        /// 300 ms pass in the first call, the next call waits at most 700 ms; a call that returns
        /// no bytes simply loops until the deadline throws.
        /// </summary>
        private void Read(byte[] buffer, int deadline)
        {
            int got = 0;
            while (got < buffer.Length)
            {
                int left = deadline - Environment.TickCount;
                if (left <= 0)
                {
                    throw new TimeoutException("No reply from the reader on " + portName_);
                }
                COMMTIMEOUTS timeouts = new COMMTIMEOUTS();
                timeouts.ReadTotalTimeoutConstant = (uint)left;
                SetCommTimeouts(handle_, ref timeouts);
                byte[] part = new byte[buffer.Length - got];
                int read;
                if (!ReadFile(handle_, part, part.Length, out read, IntPtr.Zero))
                {
                    throw new CommPortException("Read from " + portName_ + " failed, error " + Marshal.GetLastWin32Error());
                }
                // Only the bytes actually read are copied in, and they are placed after those
                // already gathered.
                Array.Copy(part, 0, buffer, got, read);
                got += read;
            }
        }

        public void Dispose()
        {
            // Resetting handle_ after closing makes a second Dispose do nothing and leaves IsOpen
            // false.
            if (handle_ != INVALID_HANDLE_VALUE)
            {
                CloseHandle(handle_);
                handle_ = INVALID_HANDLE_VALUE;
            }
        }
    }

    internal static class Helpers
    {
        /// <summary>Two bytes, high byte first, as one 16-bit value (the order byteList.Add(ushort) writes).</summary>
        public static ushort b2us(byte high, byte low)
        {
            // For example, 0x01 and 0x2C give 0x012C, which is 300.
            return (ushort)((high << 8) | low);
        }
    }
}
