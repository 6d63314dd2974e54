using System;
using System.Runtime.InteropServices;

namespace Symbol.MagStripe
{
    /// <summary>
    /// Setting values travel to the reader as ASCII digits, so each member is the digit the reader stores
    /// (the settings block defaults every field to '0').
    /// </summary>
    public enum TrackSelections
    {
        ANY_TRACK = '0',
        TRACK_1 = '1',
        TRACK_2 = '2',
        TRACK_3 = '3',
        ALL_TRACKS = '4',
        TRACK_1_2 = '5',
        TRACK_2_3 = '6',
        TRACK_1_3 = '7'
    }

    public enum TerminatorChars
    {
        NO_TERM_MODE = '0',
        CR_MODE = '1',
        LF_MODE = '2',
        CR_LF_MODE = '3'
    }

    public enum LRCSettings
    {
        NO_LRC = '0',
        SEND_LRC = '1'
    }

    public enum DecoderModes
    {
        STANDARD_DECODE = '0',
        GENERIC_DECODE = '1',
        RAW_DECODE = '2'
    }

    public enum DataEditSettings
    {
        NO_DATA_EDIT = '0',
        DATA_EDIT = '1'
    }

    internal enum BufferModes
    {
        UNBUFFERED_MODE = '0',
        BUFFERED_MODE = '1'
    }

    /// <summary>States the reader passes through: STOPPED until enabled, IDLE when enabled, READY while a read
    /// is pending, CLOSING while it is disposed.</summary>
    public enum States
    {
        STOPPED = 1,
        READY,
        IDLE,
        CLOSING
    }

    public enum EventTypes
    {
        STATE_CHANGE
    }

    /// <summary>A device found by MSR_FindFirst/MSR_FindNext.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MSR_FINDINFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MagStripeMarshal.MaxStringLength)]
        public string szDeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MagStripeMarshal.MaxStringLength)]
        public string szPortName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MagStripeMarshal.MaxStringLength)]
        public string szFriendlyName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MagStripeMarshal.MaxStringLength)]
        public string szRegistryPath;
    }

    /// <summary>The versions MSR_GetVersion reports.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MSR_VERSIONINFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MagStripeMarshal.MaxStringLength)]
        public string szDllVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MagStripeMarshal.MaxStringLength)]
        public string szFirmwareVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MagStripeMarshal.MaxStringLength)]
        public string szApiVersion;
    }
}
