using System;
using System.Runtime.InteropServices;

// Types of Symbol.Fusion that the code names but no file declared, written from their callers.
namespace Symbol.Fusion
{
	/// <summary>
	/// Results of the FusionInterface.dll calls; the native return value is this code.
	/// </summary>
	public enum FusionResults
	{
		SUCCESS = 0,
		FAILURE,
		UNKNOWN_ERROR,
		FAPI_FAILURE,
		REQUEST_QUEUED_FOR_SUBMISSION,
		ERROR_HANDLE_INVALID,
		ERROR_COMM_MODE_IN_USE,
		ERROR_STAT_MODE_LIMIT,
		ERROR_MEMORY_ALLOCATION,
		ERROR_INVALID_ACCESS_TYPE,
		ERROR_TEXT_LEN,
		ERROR_FUSION_PUBLIC_DLL_LOAD_FAILED,
		ERROR_FUSION_PUBLIC_DLL_UNLOAD_FAILED,
		ERROR_PTR_OPENFUSIONAPI_NULL,
		ERROR_PTR_CLOSEFUSIONAPI_NULL,
		ERROR_PTR_COMMANDFUSIONAPI_NULL,
		ERROR_VERSION_NEWER,
		ERROR_VERSION_OLDER,
		ERROR_VERSION_FORMAT,
		ERROR_INVAILD_AUTHENTICATION_SUBTYPE,
		ERROR_INVAILD_ENCRYPTION_TYPE,
		ERROR_INVAILD_SERVER_CERTIFICATE_TYPE,
		ERROR_INVAILD_USER_CERTIFICATE_TYPE,
		ERROR_NULL_ARGUMENT_NOT_ALLOWED,
		ERROR_INVALID_POWER_STATE,
		ERROR_TEXT_LEN_INSUFFICIENT,
		ERROR_NOT_SUPPORTED,
		ERROR_PROFILEID_NULL,
		ERROR_PROFILEID_LENGTH_EXCEEDED,
		ERROR_FILENAME_NULL,
		ERROR_PROFILE_LIST_REF_NULL,
		ERROR_ADAPTER_LIST_REF_NULL,
		ERROR_VERSION_LIST_REF_NULL,
		ERROR_DWORD_REF_NULL,
		ERROR_STRUCT_REF_NULL,
		ERROR_TCHAR_REF_NULL,
		ERROR_VERSION_STRING_NOT_FOUND,
		ERROR_OLDER_FUSION_BULID_VERSION,
		ERROR_IEEE8021X_CREDSETTINGS_DOMAIN_LENGTH_HIGHER_THAN_64,
		ERROR_IEEE8021X_CREDSETTINGS_IDENTITY_LENGTH_HIGHER_THAN_64,
		ERROR_USERCREDS_DOMAIN_LENGTH_HIGHER_THAN_64,
		ERROR_USERCREDS_IDENTITY_LENGTH_HIGHER_THAN_64,
		ERROR_USERCREDS_PASSWORD_LENGTH_HIGHER_THAN_64,
		ERROR_WEP_PASSPHRASE_LENGTH_HIGHER_THAN_32,
		ERROR_NPCS_RADIO_DISABLE,
		ERROR_MISSING_SECURITY_TYPE,
		ERROR_INVALID_USAGE_CCKM_WITH_CCXFLAGS,
		FINTRF_ERROR_BUFFER_EXCEED,
		FINTRF_ERROR_AC_PASSWORD_LENGTH_HIGHER_THAN_64,
		FINTRF_ERROR_REF_NULL,
		FINTRF_ERROR_USERCERTIFICATE_HASH_LENGTH_HIGHER_THAN_65,
		ERROR_NOT_SUPPORTED_FAST_ROAMING_WITH_PERFORMANCE_SETTING,
		ERROR_NOT_SUPPORTED_CCXFLAGS_WITH_FAST_ROAMING,
		ERROR_NOT_SUPPORTED_AESALLOWMIXEDMODE_WITH_PERFORMANCE_SETTING,
		ERROR_NOT_SUPPORTED_AESALLOWMIXEDMODE_WITH_FAST_ROAMING,
		ERROR_NOT_SUPPORTED_AESALLOWMIXEDMODE_WITH_PERFORMANCE_SETTING_FAST_ROAMING,
		ERROR_NOT_SUPPORTED_CCXFLAGS_WITH_PERFORMANCE_SETTING_FAST_ROAMING
	}

	/// <summary>
	/// How a session is opened: commands (changes allowed) or statistics (read only).
	/// </summary>
	public enum FusionAccessType
	{
		COMMAND_MODE,
		STATISTICS_MODE
	}

	/// <summary>
	/// File format of exported and imported profiles, options and data stores.
	/// </summary>
	public enum FileFormat
	{
		Text,
		XML
	}

	/// <summary>
	/// Component asked for by VersionsEx.GetExtendedInfo.
	/// </summary>
	public enum VersionExComponentID
	{
		GET_ALL_COMPONENT_ID,
		WLAN1_MODEL_COMPONENT_ID,
		WLAN1_DRIVER_COMPONENT_ID
	}

	/// <summary>
	/// Build type reported with the extended versions.
	/// </summary>
	public enum BuildType
	{
	}

	/// <summary>
	/// Operation of Config.AccessControl; the value goes to the native layer as is.
	/// </summary>
	public enum LockOperation
	{
		UNLOCK,
		LOCK
	}

	internal enum FINTRF_FAPI_FILE_FORMAT
	{
	}

	internal enum FINTRF_FAPI_PROF_EXP_IMP_OP_MODE
	{
	}

	internal enum FINTRF_FAPI_LOCK_OPERATION
	{
	}

	/// <summary>
	/// Native session handle, filled by FusionInterfaceOpenEx and passed to every call.
	/// </summary>
	internal struct FINTRF_CONTEXTHANDLE
	{
		internal UInt32 dwPublicAPIOpenHandle;
		internal UInt32 dwPublicAPICloseFunctionHandle;
		internal UInt32 dwPublicAPICommandFunctionHandle;
	}

	internal struct FINTRF_AccessControl
	{
		internal FINTRF_FAPI_LOCK_OPERATION dwLockOp;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_PASSWORD_LENGTH)]
		internal string szPassword;
	}

	internal struct FINTRF_ExportImportOptions
	{
		internal FINTRF_FAPI_FILE_FORMAT dwOutputFormat;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_PATH_LENGTH)]
		internal string szFilePath;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_FILE_NAME_LENGTH)]
		internal string szFileName;
	}

	internal struct FINTRF_ExportImportStore
	{
		internal FINTRF_FAPI_FILE_FORMAT dwOutputFormat;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_PATH_LENGTH)]
		internal string szFilePath;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_FILE_NAME_LENGTH)]
		internal string szFileName;
	}

	internal struct FINTRF_ImportPAC
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_FILE_NAME_LENGTH)]
		internal string szFileName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_PASSWORD_LENGTH)]
		internal string szPassword;
		internal Int32 bOverwriteExisting;
	}

	/// <summary>
	/// Diagnostics of the Fusion session a Config opened.
	/// </summary>
	public class Diagnostics
	{
		internal Config m_clsConfig;

		internal Diagnostics(Config config)
		{
			m_clsConfig = config;
		}

		internal void Dispose()
		{
			m_clsConfig = null;
		}
	}

	/// <summary>
	/// One entry of the native version list.
	/// </summary>
	internal struct FINTRF_VersionInfo
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_MODULE_FNAME_SIZE)]
		internal string szFriendlyCompName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_MODULE_VERSION_SIZE)]
		internal string szVersionStr;
	}

	/// <summary>
	/// Unmanaged count-prefixed list of component versions (FusionInterfaceGetVersions).
	/// </summary>
	internal class AccessVersionInfoList
	{
		internal UInt32 dwItemCount;
		internal FINTRF_VersionInfo[] VersionInfo = new FINTRF_VersionInfo[FusionMarshal.MAX_VERSIONS];

		internal IntPtr AllocMarshalPtr()
		{
			return Marshal.AllocHGlobal(4 + Marshal.SizeOf(typeof(FINTRF_VersionInfo)) * FusionMarshal.MAX_VERSIONS);
		}

		internal void FreeMarshalPtr(IntPtr pPtr)
		{
			if (pPtr != IntPtr.Zero)
				Marshal.FreeHGlobal(pPtr);
		}

		internal int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			dwItemCount = (UInt32)Marshal.ReadInt32(pPtr, nOffset);
			nOffset += 4;
			for (int i = 0; i < dwItemCount; i++)
			{
				VersionInfo[i] = (FINTRF_VersionInfo)Marshal.PtrToStructure(new IntPtr(pPtr.ToInt64() + nOffset), typeof(FINTRF_VersionInfo));
				nOffset += Marshal.SizeOf(typeof(FINTRF_VersionInfo));
			}
			return nOffset;
		}

		/// <summary>
		/// Version text of the named component, or "" when the list lacks it.
		/// </summary>
		internal string getVersionString(string name)
		{
			for (int i = 0; i < dwItemCount; i++)
				if (VersionInfo[i].szFriendlyCompName == name)
					return VersionInfo[i].szVersionStr;
			return "";
		}

		/// <summary>
		/// Version text of the radio driver component, or "" when the list has none.
		/// </summary>
		internal string getRadionDriver()
		{
			for (int i = 0; i < dwItemCount; i++)
				if (VersionInfo[i].szFriendlyCompName != null && VersionInfo[i].szFriendlyCompName.IndexOf("Radio") >= 0)
					return VersionInfo[i].szVersionStr;
			return "";
		}
	}

	/// <summary>
	/// One entry of the native extended version list.
	/// </summary>
	internal struct FINTRF_VersionEx
	{
		internal UInt32 dwComponentID;
		internal UInt32 dwVersionLevel;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_MODULE_FNAME_SIZE)]
		internal string szFriendlyCompName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = FusionMarshal.MAX_MODULE_VERSION_SIZE)]
		internal string szVersionStr;
	}

	/// <summary>
	/// Unmanaged extended version list (FusionInterfaceGetVersionsEx): the build numbers, then a
	/// count-prefixed list of component versions.
	/// </summary>
	internal class AccessVersionExList
	{
		internal UInt32 dwMajorVersion;
		internal UInt32 dwMinorVersion;
		internal UInt32 dwMaintenanceNum;
		internal UInt32 dwServiceReleaseNum;
		internal UInt32 dwBuildNum;
		internal UInt32 buildType;
		internal UInt32 dwNumVersionEntries;
		internal FINTRF_VersionEx[] VersionsEx = new FINTRF_VersionEx[FusionMarshal.MAX_VERSIONSEX];

		internal IntPtr AllocMarshalPtr()
		{
			return Marshal.AllocHGlobal(28 + Marshal.SizeOf(typeof(FINTRF_VersionEx)) * FusionMarshal.MAX_VERSIONSEX);
		}

		internal void FreeMarshalPtr(IntPtr pPtr)
		{
			if (pPtr != IntPtr.Zero)
				Marshal.FreeHGlobal(pPtr);
		}

		internal int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			dwMajorVersion = (UInt32)Marshal.ReadInt32(pPtr, nOffset);
			dwMinorVersion = (UInt32)Marshal.ReadInt32(pPtr, nOffset + 4);
			dwMaintenanceNum = (UInt32)Marshal.ReadInt32(pPtr, nOffset + 8);
			dwServiceReleaseNum = (UInt32)Marshal.ReadInt32(pPtr, nOffset + 12);
			dwBuildNum = (UInt32)Marshal.ReadInt32(pPtr, nOffset + 16);
			buildType = (UInt32)Marshal.ReadInt32(pPtr, nOffset + 20);
			dwNumVersionEntries = (UInt32)Marshal.ReadInt32(pPtr, nOffset + 24);
			nOffset += 28;
			for (int i = 0; i < dwNumVersionEntries; i++)
			{
				VersionsEx[i] = (FINTRF_VersionEx)Marshal.PtrToStructure(new IntPtr(pPtr.ToInt64() + nOffset), typeof(FINTRF_VersionEx));
				nOffset += Marshal.SizeOf(typeof(FINTRF_VersionEx));
			}
			return nOffset;
		}
	}
}

// Namespaces the files name in using lines; no type of them is used.
namespace Symbol.Device
{
}

namespace Symbol.Fusion.Radio
{
}
