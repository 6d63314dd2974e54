/*
 * Wraps the exported functions of MSRAPI32.dll through P/Invoke, casting each native status code
 * to a Results value. Where a result is checked, anything other than SUCCESS becomes an
 * OperationFailureException. The static FindFirst, FindNext and FindClose methods enumerate
 * devices without a reader: FindFirst yields a find handle, FindNext returns false once
 * NO_DEVICE_FOUND is reported, and FindClose releases the handle. Instance methods share the
 * Reader passed to the constructor and act on its m_hReader, which Open fills, so Open must
 * succeed before the other instance calls. Every unmanaged buffer is freed before the method
 * returns or throws.
 */
using Symbol;
using Symbol.Exceptions;
using Symbol.Marshaller;
using System;
using System.Runtime.InteropServices;

namespace Symbol.MagStripe
{
    internal class MagStripeMarshal
    {
        // CONSTANTS
        // Maximum Length
        public const int MaxPrePostSize = 10;
        public const int MaxTrackNum = 3;
        /// <summary>
        /// Each length limit from here to MaxFFldLength appears in AccessMagStripeSetting as one
        /// less plus one; for example, TrackFormatLength 5 is written as 4 + 1 and MaxSCmdLength 40
        /// as 39 + 1. MaxPrePostSize 10 instead appears as 10 + 1.
        /// </summary>
        public const int TrackFormatLength = 5;
        public const int MaxReservedCharNum = 6;
        public const int MaxAFldNum = 6;
        public const int MaxAFldLength = 6;
        public const int MaxSCmdNum = 4;
        public const int MaxSCmdLength = 40;
        public const int MaxFFldNum = 16;
        public const int MaxFFldLength = 20;
        public const int MaxStringLength = 260;

        private Reader m_clsReader;

        public MagStripeMarshal(Reader clsReader)
        {
            m_clsReader = clsReader;
        }

        // Begin The following methods correspond directly to the native apis
        public static void FindFirst(ref MSR_FINDINFO findInfo, ref IntPtr ipFindHandle)
        {
            // Any non-success result throws with the result's name in the message. After an
            // exception, ipFindHandle should not be treated as an open find handle.
            Results r = (Results)MSR_FindFirst(ref findInfo, ref ipFindHandle);
            if (r != Results.SUCCESS)
            { 
                throw new OperationFailureException("MSR_FindFirst " + r.ToString(), r); 
            }
            return;        
        }

        /// <summary>
        /// Returns true for each further device written into findInfo and false at the end of the
        /// list. Any other code throws, so a while (FindNext(...)) loop ends without an exception
        /// only on NO_DEVICE_FOUND.
        /// </summary>
        public static bool FindNext(ref MSR_FINDINFO findInfo, IntPtr ipFindHandle)
        { 
            Results r = (Results)MSR_FindNext(ref findInfo, ipFindHandle);
            if (r == Results.NO_DEVICE_FOUND)
            {
                return false;
            }
            if (r == Results.SUCCESS)
            {
                return true; 
            }
            throw new OperationFailureException("MSR_FindNext" + r.ToString(), r);      
        }

        public static void FindClose(IntPtr ipFindHandle)
        { 
            Results r = (Results)MSR_FindClose(ipFindHandle);
            if (r != Results.SUCCESS)
            {
                throw new OperationFailureException("MSR_FindClose" + r.ToString(), r);
            }
            return;        
        }

        public void Open(string sDeviceName, string sPortName)
        { 
            // The native names are built by adding suffixes: device "MSR" and port "COM1" become
            // "MSR.DLL" and "COM1:".
            string sDLLName = sDeviceName + ".DLL";
            string sPort = sPortName + ":";
            // The handle is written straight into the reader's m_hReader field, which every later
            // instance call passes to the native side.
            Results r = (Results)MSR_Open(sDLLName, sPort, out m_clsReader.m_hReader);
            if (r != Results.SUCCESS)
            {
                throw new OperationFailureException("MSR_Open " + r.ToString(), r);
            }
            return;        
        }

        public void Close()
        {
            Results r = (Results)MSR_Close(m_clsReader.m_hReader);
            if (r != Results.SUCCESS)
            {
                throw new OperationFailureException("MSR_Close " + r.ToString(), r);
            }
            return;            
        }

        public void GetVersion(ref MSR_VERSIONINFO versionInfo)
        {
            Results r = (Results)MSR_GetVersion(m_clsReader.m_hReader, ref versionInfo);
            if (r != Results.SUCCESS)
            {
                throw new OperationFailureException("MSR_GetVersion", r);
            }
            return;     
        }

        public uint ReadUnbuffer(ref string sData)
        {
            Results r = Results.SUCCESS;
            // A 2048-byte unmanaged buffer receives the data, and 0 is passed as the timeout. The
            // buffer is freed before throwing on failure, and after the string is copied out on
            // success.
            IntPtr hUmdData = SymbolMarshal.AllocHGlobal(2048);
            r = (Results)MSR_ReadUnbuffer(m_clsReader.m_hReader, hUmdData, 0);
            if (r != Results.SUCCESS)
            {
                SymbolMarshal.FreeHGlobal(hUmdData);
                throw new OperationFailureException("MSR_ReadUnbuffer", r);
            }
            SymbolMarshal.UnmarshalStringFrom(hUmdData, 0, ref sData, 2048, false);
            SymbolMarshal.FreeHGlobal(hUmdData);
            // Because every failure throws, the returned value is always the numeric value of
            // Results.SUCCESS.
            return (uint)r;
        }

        public void Flush()
        {
            Results r = (Results)MSR_Flush(m_clsReader.m_hReader);
            if (r != Results.SUCCESS)
            {
                throw new OperationFailureException("MSR_Flush", r);
            }
            return;            
        }
       
        public void GetStatus(ref bool bTrack1Sampled,
                              ref bool bTrack2Sampled,
                              ref bool bTrack3Sampled,
                              ref bool bTrack1Decode,
                              ref bool bTrack2Decode,
                              ref bool bTrack3Decode)
        {
            uint iTrack1Sampled = 0;
            uint iTrack2Sampled = 0;
            uint iTrack3Sampled = 0;
            uint iTrack1Decode = 0;
            uint iTrack2Decode = 0;
            uint iTrack3Decode = 0;

            // Each native flag is a uint, and Convert.ToBoolean maps 0 to false and any nonzero
            // value to true. The ref outputs are written only after a successful call.
            Results r = (Results)MSR_GetStatus(m_clsReader.m_hReader, ref iTrack1Sampled, ref iTrack2Sampled, ref iTrack3Sampled, ref iTrack1Decode, ref iTrack2Decode, ref iTrack3Decode);
            if (r != Results.SUCCESS)
            {
                throw new OperationFailureException("MSR_GetStatus", r);
            }
            bTrack1Sampled = Convert.ToBoolean(iTrack1Sampled);
            bTrack2Sampled = Convert.ToBoolean(iTrack2Sampled);
            bTrack3Sampled = Convert.ToBoolean(iTrack3Sampled);
            bTrack1Decode = Convert.ToBoolean(iTrack1Decode);
            bTrack2Decode = Convert.ToBoolean(iTrack2Decode);
            bTrack3Decode = Convert.ToBoolean(iTrack3Decode);
            return;

        }

        public void GetSetting(AccessMagStripeSetting msrSetting)
        {
            IntPtr pNative = msrSetting.AllocMarshalPtr();
            Results r = (Results)MSR_GetSetting(m_clsReader.m_hReader, pNative);
            // Native memory is copied back into msrSetting only when the call succeeds. On failure
            // nothing is thrown, and msrSetting keeps its prior values.
            if (r == Results.SUCCESS)
            {
                msrSetting.UnmarshalFrom(pNative, 0);
            }
            msrSetting.FreeMarshalPtr(pNative);
            return;
        }

        public void SendSetting(AccessMagStripeSetting msrSetting)
        {
            IntPtr pNative = msrSetting.AllocMarshalPtr();
            // The record is packed into native memory before the call. The native result is not
            // examined, so this method does not raise OperationFailureException.
            msrSetting.MarshalTo(pNative, 0);
            MSR_SendSetting(m_clsReader.m_hReader, pNative);
            msrSetting.FreeMarshalPtr(pNative);
            return;
        }

        public uint GetPINBlock(string sPANData, byte btEncryptionFormat, ushort ushPINEntryTimeout, ref byte[] baEncryptedPINData)
        {
            // The caller's array sets the buffer size, so baEncryptedPINData must be non-null. The
            // buffer is zeroed first, so bytes the native call does not write come back as 0x00.
            IntPtr pNative = SymbolMarshal.AllocHGlobal(baEncryptedPINData.Length);
            for (int i = 0; i < baEncryptedPINData.Length; ++i)
            {
                Marshal.WriteByte(pNative, i, 0x00);
            }
            Results r = (Results)MSR_GetPINBlock(m_clsReader.m_hReader, sPANData, btEncryptionFormat, ushPINEntryTimeout, pNative);
            if (r != Results.SUCCESS)
            {
                SymbolMarshal.FreeHGlobal(pNative);
                throw new OperationFailureException("MSR_GetPINBlock", r); ;
            }
            // On success, each byte is copied into the caller's existing array in place. On
            // failure, the array is left untouched and the buffer is freed before throwing.
            for (int i = 0; i < baEncryptedPINData.Length; ++i)
            {
                baEncryptedPINData[i] = Marshal.ReadByte(pNative, i);
            }
            SymbolMarshal.FreeHGlobal(pNative);
            return (uint)r;
        }
        #region Extern Imports

        //needed to enumerate devices
        #region Imports FindFirst/FindNext/FindClose
        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_FindFirst(ref MSR_FINDINFO ipFI, ref IntPtr ipFindHandle);

        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_FindNext(ref MSR_FINDINFO ipFI, IntPtr ipFindHandle);

        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_FindClose(IntPtr ipFindHandle);
        #endregion
        //exported Methods
        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_Open(string sDeviceName, string sPortName, out IntPtr iphReader);
        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_Close(IntPtr hReader);
        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_GetVersion(IntPtr hReader, ref MSR_VERSIONINFO ipVI);
        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_ReadUnbuffer(IntPtr hReader, IntPtr ipData, uint uTimeOut);
        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_Flush(IntPtr hReader);
        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_GetStatus(IntPtr hReader, ref uint uTrack1Sampled, ref uint uTrack2Sampled, ref uint uTrack3Sampled, ref uint uTrack1Decode, ref uint uTrack2Decode, ref uint uTrack3Decode);

        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_GetSetting(IntPtr hReader, IntPtr ipstMsrSetting);
        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_SendSetting(IntPtr hReader, IntPtr ipstMsrSetting);
        [DllImport("MSRAPI32.dll")]
        private static extern uint MSR_GetPINBlock(IntPtr hReader, string sPANDataBuffer, byte bEncryption_Format, ushort uWait_Time, IntPtr ipEncryptedKSNECPAN);
        #endregion
    }
}
