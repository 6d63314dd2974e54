/*
 * Aim control settings: a confidence threshold followed by fifteen reserved pointers.
 */
using System;

namespace Symbol.RFID3 
{
    internal struct PORTAL_DIRECTIONALITY_AIM_CONTROL_PARAMS
    {
		/// <summary>
		/// With padding after this uint on 64-bit, the struct totals 64 or 128 bytes, which matches
		/// the reserved member it overlays in the union.
		/// </summary>
		public uint confidenceThreshold;
		// Reserved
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
