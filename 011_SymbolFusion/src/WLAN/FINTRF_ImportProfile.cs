/*
 * Packs a profile import request into a struct with 256-character path and name buffers: mode
 * flag, format, file path and file name.
 */
using System.Runtime.InteropServices;


namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_ImportProfile equivalent struct.
	/// </summary>
	internal struct FINTRF_ImportProfile
	{
		internal FINTRF_FAPI_PROF_EXP_IMP_OP_MODE dwFlag;
		internal FINTRF_FAPI_FILE_FORMAT dwOutputFormat;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		internal string szFilePath;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		internal string szFileName;

		internal void SetValues(int flag, FileFormat fileFormat, string filePath, string fileName)
		{
			// Neither cast checks that the value is a defined enum member.
			this.dwFlag = (FINTRF_FAPI_PROF_EXP_IMP_OP_MODE)flag;
			this.dwOutputFormat = (FINTRF_FAPI_FILE_FORMAT)fileFormat;
			this.szFileName = fileName;
			this.szFilePath = filePath;
		}


	}
}
