/*
 * Result holding a 16-bit config word. The ushort spacer and fifteen pointers give it 64 bytes in
 * 32-bit processes and 128 in 64-bit ones, the same size as RESERVED_ACCESS_OPERATION_RESULT.
 */
using System;
namespace Symbol.RFID3 {
    internal struct NXP_CHANGE_CONFIG_WORD_RESULT
    {
						public ushort ChangeConfigWord;
						public ushort rsvd1;
						public IntPtr reserved2;
						public IntPtr reserved3;
						public IntPtr reserved4;
						public IntPtr reserved5;
						public IntPtr reserved6;
						public IntPtr reserved7;
						public IntPtr reserved8;
						public IntPtr reserved9;
						public IntPtr reserved10;
						public IntPtr reserved11;
						public IntPtr reserved12;
						public IntPtr reserved13;
						public IntPtr reserved14;
						public IntPtr reserved15;
						public IntPtr reserved16;
    }
}
