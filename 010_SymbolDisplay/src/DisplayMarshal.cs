/*
 * Wraps the native display API in DispAPI32.DLL with static methods that turn its status codes
 * into values or exceptions. Each public method calls one entry point and returns the result when
 * the code is zero. Otherwise it throws an OperationFailureException whose message carries the
 * name from DisplayErrorCode. The getters for current intensity and contrast first read the level
 * count and return zero when it is zero, and one code is mapped to zero instead of an error.
 * GetVersion marshals a one-field structure with a leading structure header through an unmanaged
 * buffer.
 */
using System;
using System.Runtime.InteropServices;
using Symbol.Exceptions;
using Symbol.Marshaller;

namespace Symbol.Display
{
	internal class DisplayMarshal
	{
	 
		public DisplayMarshal(){}
          
		//convert error return value to string
		public static string DisplayErrorCode(uint uErrorCode)
		{
			string sErrorCode; 
			switch (uErrorCode)
			{
                case 0:
					sErrorCode = "E_DSP_SUCCESS"; break; 
				case 0xA0000001:
					sErrorCode = "E_DSP_ERROR"; break; 
				case 0xA0000002:
					sErrorCode = "E_DSP_NULLPTR";break;
				case 0xA0000003:
					sErrorCode = "E_DSP_STRUCTINFO";break;
				case 0xA0000004:
					sErrorCode = "E_DSP_MISSINGFIELD";break;
				case 0xA0000005:
					sErrorCode = "E_DSP_PWRFAILED";break;
				default:
					sErrorCode = "";break;
			}
			return sErrorCode;
		}


		//Backlight //////////////////

		[DllImport("DispAPI32.DLL", EntryPoint="DISPLAY_GetBacklightIntensity")]
		private static extern uint DISPLAY_GetBacklightIntensity(ref uint uBacklightIntensity);
        /// <summary>
        /// Makes two native calls: the level count first, then the current value. A zero level
        /// count returns 0 without asking for the intensity. A reported value at or above the count
        /// is turned into 0, keeping the result in 0..levels-1. For example, with 5 levels a
        /// reported 7 returns 0 and a reported 3 returns 3.
        /// </summary>
        public static uint GetBacklightIntensity()
        {
            uint uBacklightIntensityLevels = GetBacklightIntensityLevels();
            if (uBacklightIntensityLevels == (uint)0)
                return (uint)0;

            uint uBacklightIntensity = 0;
            uint uErrorCode = DISPLAY_GetBacklightIntensity(ref uBacklightIntensity);

            if (uErrorCode == (uint)0)
            {
                if (uBacklightIntensity >= uBacklightIntensityLevels)
                    return (uint)0;
                return uBacklightIntensity;
            }
            throw new OperationFailureException("DISPLAY_GetBacklightIntensity, Error Code-" + DisplayErrorCode(uErrorCode), Results.E_GEN_TRYAGAIN);
        }

        [DllImport("DispAPI32.DLL", EntryPoint="DISPLAY_GetBacklightState")]
		private static extern uint DISPLAY_GetBacklightState(ref uint uBacklightState);
        /// <summary>
        /// Any nonzero native state maps to ON, so only 0 yields OFF.
        /// </summary>
        public static BacklightState GetBacklightState()
        {
            uint uBacklightState = 0;

            uint uErrorCode = DISPLAY_GetBacklightState(ref uBacklightState);

            if (uErrorCode == (uint)0)
            {
                if (uBacklightState == 0)
                    return BacklightState.OFF;
                else
                    return BacklightState.ON;
            }
            throw new OperationFailureException("DISPLAY_GetBacklightState, Error Code-" + DisplayErrorCode(uErrorCode), Results.E_GEN_TRYAGAIN);

        }

        [DllImport("DispAPI32.DLL", EntryPoint="DISPLAY_GetBacklightIntensityLevels")]
		private static extern uint DISPLAY_GetBacklightIntensityLevels(ref uint uBacklightIntensityLevels);
        /// <summary>
        /// The level count is returned as reported; StandardDisplay uses it as an exclusive upper
        /// bound in its level setters.
        /// </summary>
        public static uint GetBacklightIntensityLevels()
        {
            uint uBacklightIntensityLevels = 0;
            uint uErrorCode = DISPLAY_GetBacklightIntensityLevels(ref uBacklightIntensityLevels);
            if (uErrorCode == (uint)0)
                return uBacklightIntensityLevels;

            throw new OperationFailureException("DISPLAY_GetBacklightIntensityLevels, Error Code-" + DisplayErrorCode(uErrorCode), Results.E_GEN_TRYAGAIN);

        }


        //Contrast ////

        [DllImport("DispAPI32.DLL", EntryPoint="DISPLAY_GetContrast")]
        private static extern uint DISPLAY_GetContrast(ref uint uContrast);
        /// <summary>
        /// Unlike the intensity getter, this one does not clamp the value to the level count.
        /// </summary>
        public static uint GetContrast()
        {
            uint uContrastLevels = GetContrastLevels();
            if (uContrastLevels == (uint)0)
                return (uint)0;

            uint uContrast = 0;
            uint uErrorCode = DISPLAY_GetContrast(ref uContrast);

            if (uErrorCode == (uint)0x00000000)
            {
                return uContrast;
            }
            // This code is treated as a zero contrast instead of a failure, as GetContrastLevels
            // treats it as zero levels.
            if (uErrorCode == 0xA0000008)
                return (uint)0;
            throw new OperationFailureException("DISPLAY_GetContrast, Error Code-" + DisplayErrorCode(uErrorCode), Results.E_GEN_TRYAGAIN);

        }

        [DllImport("DispAPI32.DLL", EntryPoint = "DISPLAY_GetContrastLevels")]
        private static extern uint DISPLAY_GetContrastLevels(ref uint uContrastLevels);
        public static uint GetContrastLevels()
        {
            uint uContrastLevels = 0;
            uint uErrorCode = DISPLAY_GetContrastLevels(ref uContrastLevels);
            if (uErrorCode == (uint)0)
                return uContrastLevels;
            if (uErrorCode == 0xA0000008)
                return (uint)0;
            throw new OperationFailureException("DISPLAY_GetContrastLevels, Error Code-" + DisplayErrorCode(uErrorCode), Results.E_GEN_TRYAGAIN);

        }

        //SetBacklightIntensity
        [DllImport("DispAPI32.DLL", EntryPoint="DISPLAY_SetBacklightIntensity")]
		private static extern uint DISPLAY_SetBacklightIntensity(uint uBacklightIntensity);
        /// <summary>
        /// Passes the value straight through; StandardDisplay checks the range against the level
        /// count before calling.
        /// </summary>
        public static void SetBacklightIntensity(uint uBacklightIntensity)
        {
            uint uErrorCode = DISPLAY_SetBacklightIntensity(uBacklightIntensity);

            if (uErrorCode != 0)
            {
                
                throw new OperationFailureException("DISPLAY_SetBacklightIntensity, Error Code-" + DisplayErrorCode(uErrorCode), Results.E_GEN_TRYAGAIN);
            }
        }

        [DllImport("DispAPI32.DLL", EntryPoint = "DISPLAY_SetBacklightState")]
        private static extern uint DISPLAY_SetBacklightState(uint uBacklightState);
        public static void SetBacklightState(BacklightState BacklightState)
        {
            // Relies on the enum values OFF = 0 and ON = 1 being the native values.
            uint uBacklightState = (uint)BacklightState;
            uint uErrorCode = DISPLAY_SetBacklightState(uBacklightState);

            if (uErrorCode != 0)
            {

                throw new OperationFailureException("DISPLAY_SetBacklightState, Error Code-" + DisplayErrorCode(uErrorCode), Results.E_GEN_TRYAGAIN);
            }
        }

        //Contrast ////

        [DllImport("DispAPI32.DLL", EntryPoint="DISPLAY_SetContrast")]
        private static extern uint DISPLAY_SetContrast(uint uContrast);
        public static void SetContrast(uint uContrast)
        {
            uint uErrorCode = DISPLAY_SetContrast(uContrast);

            if (uErrorCode != 0)
            {
                throw new OperationFailureException("DISPLAY_SetContrast, Error Code-" + DisplayErrorCode(uErrorCode), Results.E_GEN_TRYAGAIN);
            }
        }

        //VERSION ////////////////// 

		[DllImport("DispAPI32.DLL", EntryPoint="DISPLAY_GetVersion")]
		private static extern  uint DISPLAY_GetVersion(IntPtr lpDisplayVersionInfo);
		/// <summary>
		/// The buffer from AllocMarshalPtr is freed in finally, so it is released on both the
		/// success path and the throwing path. On success, the structure is unmarshaled using the
		/// header size, and its single uint field is formatted by GetStringVersion; on failure,
		/// sCVersion is left unchanged.
		/// </summary>
		public static void GetVersion(ref string sCVersion)
		{
            AccessDisplayVersionInfo VersionInfo = new AccessDisplayVersionInfo();
            IntPtr lpVersionInfo = VersionInfo.AllocMarshalPtr();
            try
            {
                uint uErrorCode = DISPLAY_GetVersion(lpVersionInfo);
                if (uErrorCode == 0)
                {
                    VersionInfo.UnmarshalFrom(lpVersionInfo, SymbolMarshal.StructInfoSize);
                    sCVersion = VersionInfo.GetStringVersion(VersionInfo[AccessDisplayVersionInfo.CAPIVersion]);
                }
                else
                    throw new OperationFailureException("Display_GetVersion, Error Code-" + DisplayErrorCode(uErrorCode), Results.E_GEN_TRYAGAIN);
            }
            finally { VersionInfo.FreeMarshalPtr(lpVersionInfo); }
        }
        /// <summary>
        /// Describes the version structure for the marshaller: one uint field at index 0
        /// (CAPIVersion) behind a structure header, with no object fields.
        /// </summary>
        internal class AccessDisplayVersionInfo : Accessable
        {
            public static UintAccessor CAPIVersion = new UintAccessor(0);
            public AccessDisplayVersionInfo() : base(UintCount) { }

            private static int UintCount{get{return 1;}}
            private static int ObjectCount { get { return 0; } }
            public override int Count { get { return 1; } }
            /// <summary>
            /// The buffer size is the header plus one uint, that is, 4 + StructInfoSize bytes.
            /// </summary>
            public override int MarshalSize { get { return sizeof(uint) * UintCount + SymbolMarshal.StructInfoSize; } }
            public override bool HasStructInfo { get { return true; } }
            /// <summary>
            /// Splits the packed value into a high 16-bit major and a low 16-bit minor, printing
            /// the minor with at least two digits; 0x00010005 gives "1.05" and 0x0002000C gives
            /// "2.12".
            /// </summary>
            public string GetStringVersion(uint version) 
            { 
                uint Major = (version >> 16) & 0xffff; 
                uint Minor = (version & 0xffff); 
                return Major.ToString()+"."+ Minor.ToString("D2"); 
            } 
        }
    }
}
