/*
 * Packs a profile export request into a struct with fixed inline string buffers: mode flag, output
 * format, profile ID, file path and file name.
 */
using System.Runtime.InteropServices;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
	/// FINTRF_ExportProfile equivalent struct.
	/// </summary>
	internal struct FINTRF_ExportProfile
	{

		internal FINTRF_FAPI_PROF_EXP_IMP_OP_MODE dwFlag;
		internal FINTRF_FAPI_FILE_FORMAT dwOutputFormat;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
		internal string szProfileID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		internal string szFilePath;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		internal string szFileName;

		internal void SetValues(int flag, FileFormat fileFormat, string profileID, string filePath, string fileName)
		{
			// Enum casts don't check range, so any flag or format number passes through unchanged.
			this.dwFlag = (FINTRF_FAPI_PROF_EXP_IMP_OP_MODE)flag;
			this.dwOutputFormat = (FINTRF_FAPI_FILE_FORMAT)fileFormat;
			this.szFileName = fileName;
			this.szFilePath = filePath;
			this.szProfileID = profileID;
		}

	}
}
