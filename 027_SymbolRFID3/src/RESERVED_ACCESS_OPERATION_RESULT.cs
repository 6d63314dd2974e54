/*
 * Sixteen pointer-sized reserved slots, 64 or 128 bytes by process bitness, setting the size of
 * the unions that include this struct.
 */
using System;
using System.Runtime.InteropServices;

namespace Symbol.RFID3 
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct RESERVED_ACCESS_OPERATION_RESULT 
    {
       /// <summary>
       /// Separate fields rather than an array keep the struct blittable, with no managed array to
       /// allocate.
       /// </summary>
       public IntPtr reserved1;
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
