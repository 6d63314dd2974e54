/*
 * Wraps the native FusionInterface.dll entry points through P/Invoke and turns their integer
 * result codes into FusionResults values or OperationFailureException. OpenFusion(accessType) and
 * CloseFusion(accessType) share one static context handle per access mode, command or statistics,
 * among all callers. A static client count per mode decides when to make the native open and close
 * calls. Only the first open of a mode calls FusionInterfaceOpenEx, and only the close that takes
 * the count from one to zero calls FusionInterfaceClose. The instance methods take a handle from
 * the caller and forward it to the native functions. CheckResults is the shared path that maps
 * every non-SUCCESS code to a localized exception message.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Symbol.Exceptions;

namespace Symbol.Fusion {
	// interface version - Build.Major.Minor.0
	//
	// Currently both interface version and the actual version
	// are the same especially until the version changes for all components	
	#region FUSION_CONSTANTS
	internal class FusionMarshal : IDisposable {
		/// <summary>
		/// Passed as the interface version to every FusionInterfaceOpenEx call. The two EXPECTED
		/// constants below are used only to build the error text when the loaded DLL lacks
		/// FusionInterfaceOpenEx or reports a version mismatch.
		/// </summary>
		internal const string FUSION_INTERFACE_VERSION = "04.04.003";
		internal const string FUSION_INTERFACE_EXPECTED_VERSION = "4.4.0.3";
		internal const string FUSION_INTERFACE_EXPECTED_VERSION_FORMAT = "4.x.x.x";

		//-------------------------------------------------------------
		// Fusion file service interface
		//-------------------------------------------------------------
		/// <summary>
		/// Size of the _MODULEID_T NULL terminated device path string
		/// </summary>
		internal const int MAX_MODULE_PATH_SIZE = 64;

		/// <summary>
		/// Size of the _MODULEID_T NULL terminated device filename string
		/// </summary>
		internal const int MAX_MODULE_FNAME_SIZE = 64;

		/// <summary>
		/// Size of the _MODULEID_T NULL terminated device version string
		/// </summary>
		internal const int MAX_MODULE_VERSION_SIZE = 64;

		/// <summary>
		/// Also used by CheckResults as the character capacity of the buffer that receives the
		/// native last-error text.
		/// </summary>
		internal const int MAX_PATH_LENGTH = 256;
		internal const int MAX_FILE_NAME_LENGTH = 256;
		internal const int MAX_PASSWORD_LENGTH = 160; // this is 160 bytes as Data Export/Import function buffer is limited to 256K only.

		internal const int MAX_VERSIONS = 32;
		internal const int MAX_VERSIONSEX = 128;
		#endregion

		// common fusion context handle.
		internal static bool m_bCommandModeHandleCreated = false;
		/// <summary>
		/// Each flag lets the constructor create its static handle object only once per process.
		/// Later constructions leave the existing handle alone, including one the native open has
		/// already filled in.
		/// </summary>
		internal static bool m_bStatisticsModeHandleCreated = false;
		/// <summary>
		/// These static handles are passed by ref to FusionInterfaceOpenEx and
		/// FusionInterfaceClose, so the native side writes directly into the shared fields.
		/// GetHandle hands out these same fields.
		/// </summary>
		internal static FINTRF_CONTEXTHANDLE m_CommandModeHandle;
		internal static FINTRF_CONTEXTHANDLE m_StatisticsModeHandle;

		/// <summary>
		/// Per-instance flag set by Dispose(bool). It only stops a second Dispose call from
		/// repeating the work; it has no link to the static handles.
		/// </summary>
		bool m_bDisposed = false;

		//-------------------------------------------------------------
		// Protected interface common to all fusion interface
		// Fusion Interface
		//-------------------------------------------------------------

		#region Fusion Interface, Device Info & Diag Interface Import Functions
		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceOpen(string szInterfaceVersion, FusionAccessType dwAccessType, ref FINTRF_CONTEXTHANDLE contextHandle);

		/// <summary>
		/// szVersion is a caller-allocated StringBuilder that the native side fills with the
		/// version it detected. A missing entry point here shows up as MissingMethodException in
		/// the open methods.
		/// </summary>
		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceOpenEx(string szInterfaceVersion, FusionAccessType dwAccessType, StringBuilder szVersion, ref FINTRF_CONTEXTHANDLE contextHandle);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceClose(ref FINTRF_CONTEXTHANDLE contextHandle);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceSaveWirelessLog(ref FINTRF_CONTEXTHANDLE contextHandle, string szFileName);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceClearWirelessLog(ref FINTRF_CONTEXTHANDLE contextHandle);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceSetWirelessLogSize(ref FINTRF_CONTEXTHANDLE contextHandle, UInt32 dwLogSize);

		/// <summary>
		/// pVersionList is an unmanaged buffer allocated by the list object's AllocMarshalPtr. The
		/// native call writes into it, and the list object later reads it back and frees it.
		/// </summary>
		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceGetVersions(ref FINTRF_CONTEXTHANDLE contextHandle, IntPtr pVersionList);

		/// <summary>
		/// Internal so CheckResults can query the text for FAPI_FAILURE. dwSize is passed by ref
		/// with the buffer's capacity.
		/// </summary>
		[DllImport("FusionInterface.dll")]
		internal static extern int FusionInterfaceGetLastError(ref FINTRF_CONTEXTHANDLE contextHandle, StringBuilder szLastError, ref int dwSize);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceGetVersionsEx(ref FINTRF_CONTEXTHANDLE contextHandle, IntPtr pVersionsExList, UInt32 dwComponentId);

		/// <summary>
		/// The option and store structs are passed by ref so the native side reads them and can
		/// write results back into the caller's struct.
		/// </summary>
		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceDataExportWLANOptions(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_ExportImportOptions options);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceDataImportWLANOptions(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_ExportImportOptions options);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceSaveDataStructModeText(ref FINTRF_CONTEXTHANDLE contextHandle, string szFileName);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceAccessControlAll(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_AccessControl accessControl);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceImportPAC(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_ImportPAC importPAC);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceResetOptions(ref FINTRF_CONTEXTHANDLE contextHandle);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceResetFusionDataStore(ref FINTRF_CONTEXTHANDLE contextHandle);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceDataExportWLANStore(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_ExportImportStore store);

		[DllImport("FusionInterface.dll")]
		static extern int FusionInterfaceDataImportWLANStore(ref FINTRF_CONTEXTHANDLE contextHandle, ref FINTRF_ExportImportStore store);

		#endregion

		/// <summary>
		/// Opens nothing natively; it only makes sure both shared handle objects exist before any
		/// open call uses them by ref.
		/// </summary>
		protected internal FusionMarshal() {
			//CommandMode handle
			if (m_bCommandModeHandleCreated == false) {
				m_CommandModeHandle = new FINTRF_CONTEXTHANDLE();
				m_bCommandModeHandleCreated = true;
			}

			//StatisticsMode handle
			if (m_bStatisticsModeHandleCreated == false) {
				m_StatisticsModeHandle = new FINTRF_CONTEXTHANDLE();
				m_bStatisticsModeHandleCreated = true;
			}
		}

		/// <summary>
		/// The finalizer only reaches Dispose(false), which sets the flag; no native handle is
		/// closed from here.
		/// </summary>
		~FusionMarshal() {
			Dispose(false);
		}

		/// <summary>
		/// The first call sets the flag and suppresses finalization; any later call does nothing.
		/// </summary>
		public void Dispose() {
			if (m_bDisposed == false) {
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// The disposing argument is not read. The shared native handles are released only through
		/// CloseFusion, never by disposing an instance.
		/// </summary>
		private void Dispose(bool disposing) {
			try {
				m_bDisposed = true;
			}
			catch {
			}
		}

		//-------------------------------------------------------------
		// Fusion interface
		//-------------------------------------------------------------

		#region Open & Close Fusion To Obtain Handle
		/// <summary>
		/// Public function to request the Fusion layer to open up a context for communication with the fusion service
		/// </summary>
		/// <param name="accessType">FusionAccessType. FusionAccessType.COMMAND_MODE or FusionAccessType.STATISTICS_MODE</param>
		/// <returns>Context handle for Fusion service or throws an exception</returns>
		public static FINTRF_CONTEXTHANDLE OpenFusion(FusionAccessType accessType) {
			// Any value other than COMMAND_MODE, including one outside the enum, is treated as
			// statistics mode.
			if (accessType == FusionAccessType.COMMAND_MODE)
				return OpenCommandMode();
			else
				return OpenStatisticsMode();
		}

		/// <summary>
		/// Overwritten by every FusionInterfaceOpenEx call, on all three open paths, and read only
		/// by the version cases in CheckResults.
		/// </summary>
		static string FusionInterfaceVersionDetected = "";
		/// <summary>
		/// The number of successful statistics-mode opens not yet matched by a close. Zero means
		/// the shared handle is not open natively.
		/// </summary>
		static int StatisticsModeClientCount = 0;

		/// <summary>
		/// Public function to request the Fusion layer to open up a context for communication with the fusion service
		/// </summary>
		/// <returns>Handle or throws an exception</returns>
		static FINTRF_CONTEXTHANDLE OpenStatisticsMode() {
			// Example: on the first call the count is 0, so the native open runs and the count
			// becomes 1. A second call finds 1, raises it to 2 and returns the same handle without
			// a native call.
			if (StatisticsModeClientCount != 0) {
				StatisticsModeClientCount++;
				return m_StatisticsModeHandle;
			}

			// Stays UNKNOWN_ERROR if the native code is not a defined FusionResults value, so
			// CheckResults then throws with the UNKNOWN_ERROR message.
			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try {
				// A 12-character buffer goes in as the szVersion argument, and its text is kept. CheckResults quotes
				// this static field in the ERROR_VERSION_NEWER and ERROR_VERSION_OLDER messages,
				// so it reflects the most recent open attempt on any path.
				StringBuilder versionDetected = new StringBuilder(12);//00.00.000
				// The static field is passed by ref, so on success the native open fills in the
				// handle that every statistics-mode caller shares.
				int temp = FusionInterfaceOpenEx(FUSION_INTERFACE_VERSION, FusionAccessType.STATISTICS_MODE, versionDetected, ref m_StatisticsModeHandle);
				FusionInterfaceVersionDetected = versionDetected.ToString();
				if (Enum.IsDefined(typeof(FusionResults), temp))
					result = (FusionResults)temp;
			}
			catch (MissingMethodException) {		//to ensure that the expected FusionInterface function(new func FusionInterfaceOpenEx) is available in loaded FusionInterface.dll
				// Raised when the loaded DLL has no FusionInterfaceOpenEx export. The message
				// lists the expected version and format instead of a native result code.
				throw new OperationFailureException(Resources.GetString("NoCompatibleFusionInterfaceDLL") + " " + Resources.GetString("found") + ". Expected version is " + FUSION_INTERFACE_EXPECTED_VERSION + " " + Resources.GetString("OrHigherVersionHavingTheFormat") + " " + FUSION_INTERFACE_EXPECTED_VERSION_FORMAT, 65550);
			}
			catch (Exception ex) {
				// Any other failure of the call itself is wrapped with the original exception kept
				// as the inner exception.
				throw new Exception(Resources.GetString("FusionInterfaceOpenEx") + " " + Resources.GetString("failed") + " : " + ex.Message, ex);
			}
			// CheckResults throws for every non-SUCCESS value, so the count is raised only after a
			// successful open. A failed first open leaves it at 0, and the next caller retries the
			// native open.
			CheckResults(ref m_StatisticsModeHandle, result, "FusionInterfaceOpenEx");
			StatisticsModeClientCount++;
			return m_StatisticsModeHandle;
		}

		/// <summary>
		/// Same role as StatisticsModeClientCount, for the shared command-mode handle.
		/// </summary>
		static int CommandModeClientCount = 0;

		/// <summary>
		/// Public function to request the Fusion layer to open up a context for communication with the fusion service
		/// </summary>
		/// <returns>Handle or throws an exception</returns>
		static FINTRF_CONTEXTHANDLE OpenCommandMode() {
			// Later callers share the already open command-mode handle and only raise the count.
			if (CommandModeClientCount != 0) {
				CommandModeClientCount++;
				return m_CommandModeHandle;
			}

			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try {
				StringBuilder versionDetected = new StringBuilder(12);//00.00.000
				// Writes into the shared command-mode field; the detected version overwrites the
				// same static string that the statistics path uses.
				int temp = FusionInterfaceOpenEx(FUSION_INTERFACE_VERSION, FusionAccessType.COMMAND_MODE, versionDetected, ref m_CommandModeHandle);
				FusionInterfaceVersionDetected = versionDetected.ToString();
				if (Enum.IsDefined(typeof(FusionResults), temp))
					result = (FusionResults)temp;
			}
			catch (MissingMethodException) {		//to ensure that the expected FusionInterface function(new func FusionInterfaceOpenEx) is available in loaded FusionInterface.dll
				throw new OperationFailureException(Resources.GetString("NoCompatibleFusionInterfaceDLL") + " " + Resources.GetString("found") + ". Expected version is " + FUSION_INTERFACE_EXPECTED_VERSION + " " + Resources.GetString("OrHigherVersionHavingTheFormat") + " " + FUSION_INTERFACE_EXPECTED_VERSION_FORMAT, 65550);
			}
			catch (Exception ex) {
				throw new Exception(Resources.GetString("FusionInterfaceOpenEx") + " " + Resources.GetString("failed") + " : " + ex.Message, ex);
			}
			// Throws before the increment on failure, so a failed open never counts as a client.
			CheckResults(ref m_CommandModeHandle, result, "FusionInterfaceOpenEx");
			CommandModeClientCount++;
			return m_CommandModeHandle;
		}

		/// <summary>
		/// Public function to request the Fusion layer to open up a context for communication with the fusion service
		/// </summary>
		/// <param name="handle">Returns Context handle for Fusion service</param>
		public static void OpenFusion(ref FINTRF_CONTEXTHANDLE handle) {
			// This overload always opens in statistics mode and writes into the caller's handle.
			// It does not touch the shared static handle or either client count; its counterpart
			// is CloseFusion(FINTRF_CONTEXTHANDLE).
			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try {
				StringBuilder versionDetected = new StringBuilder(12);//00.00.000
				int temp = FusionInterfaceOpenEx(FUSION_INTERFACE_VERSION, FusionAccessType.STATISTICS_MODE, versionDetected, ref handle);
				FusionInterfaceVersionDetected = versionDetected.ToString();
				if (Enum.IsDefined(typeof(FusionResults), temp))
					result = (FusionResults)temp;
			}
			catch (MissingMethodException) {		//to ensure that the expected FusionInterface function(new func FusionInterfaceOpenEx) is available in loaded FusionInterface.dll
				throw new OperationFailureException(Resources.GetString("NoCompatibleFusionInterfaceDLL") + " " + Resources.GetString("found") + ". Expected version is " + FUSION_INTERFACE_EXPECTED_VERSION + " " + Resources.GetString("OrHigherVersionHavingTheFormat") + " " + FUSION_INTERFACE_EXPECTED_VERSION_FORMAT, 65550);
			}
			catch (Exception ex) {
				throw new Exception(Resources.GetString("FusionInterfaceOpenEx") + " " + Resources.GetString("failed") + " : " + ex.Message, ex);
			}
			CheckResults(ref handle, result, "FusionInterfaceOpenEx");
		}

		/// <summary>
		/// Public function to request the Fusion layer to close a handle for communication with the fusion as defined in FusionConnectionType
		/// </summary>
		/// <param name="accessType">FusionAccessType. FusionAccessType.COMMAND_MODE or FusionAccessType.STATISTICS_MODE</param>
		public static void CloseFusion(FusionAccessType accessType) {
			// Mirrors OpenFusion: every value other than COMMAND_MODE closes the statistics-mode
			// handle.
			if (accessType == FusionAccessType.COMMAND_MODE)
				CloseCommandMode();
			else
				CloseStatisticsMode();
		}

		/// <summary>
		/// Public function to request the Fusion layer to Close a handle for communication with the fusion service
		/// </summary>
		static void CloseStatisticsMode() {
			// if other clients still use the StatisticsMode handle, only drop this client and return right away
			if (StatisticsModeClientCount > 1) {
				// Example: with a count of 2 the count drops to 1 and no native call is made. With
				// 1, the code falls through to the native close. With 0, the method returns at
				// once, so extra closes are ignored.
				StatisticsModeClientCount--;
				return;
			}
			else if (StatisticsModeClientCount == 0)
				return;

			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try {
				// Reached only when this is the last client, so the native handle is closed
				// exactly when no caller still shares it.
				int temp = FusionInterfaceClose(ref m_StatisticsModeHandle);
				if (Enum.IsDefined(typeof(FusionResults), temp))
					result = (FusionResults)temp;
			}
			catch (Exception ex) {
				throw new Exception(Resources.GetString("FusionInterfaceClose") + " " + Resources.GetString("failed") + " : " + ex.Message, ex);
			}
			// If the close fails, CheckResults throws before the decrement. The count stays at 1,
			// so a later CloseFusion retries the native close.
			CheckResults(ref m_StatisticsModeHandle, result, "FusionInterfaceClose");
			StatisticsModeClientCount--;
		}

		/// <summary>
		/// Public function to request the Fusion layer to Close a handle for communication with the fusion service
		/// </summary>
		static void CloseCommandMode() {
			// if other clients still use the CommandMode handle, only drop this client and return right away
			if (CommandModeClientCount > 1) {
				// Same counting as the statistics path: only the last command-mode client reaches
				// FusionInterfaceClose.
				CommandModeClientCount--;
				return;
			}
			else if (CommandModeClientCount == 0)
				return;

			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try {
				int temp = FusionInterfaceClose(ref m_CommandModeHandle);
				if (Enum.IsDefined(typeof(FusionResults), temp))
					result = (FusionResults)temp;
			}
			catch (Exception ex) {
				throw new Exception(Resources.GetString("FusionInterfaceClose") + " " + Resources.GetString("failed") + " : " + ex.Message, ex);
			}
			// The count drops to zero only after a successful native close, so the next
			// OpenFusion(COMMAND_MODE) opens a fresh native handle.
			CheckResults(ref m_CommandModeHandle, result, "FusionInterfaceClose");
			CommandModeClientCount--;
		}

		/// <summary>
		/// Public function to request the Fusion layer to Close a handle for communication with the fusion service
		/// </summary>
		/// <param name="handle">Context handle for Fusion service</param>
		public static void CloseFusion(FINTRF_CONTEXTHANDLE handle) {
			// Closes whatever handle is given, with no client counting. The handle parameter is a
			// by-value copy, so any write-back from the native call does not reach the caller's
			// variable.
			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try {
				int temp = FusionInterfaceClose(ref handle);
				if (Enum.IsDefined(typeof(FusionResults), temp))
					result = (FusionResults)temp;
			}
			catch (Exception ex) {
				throw new Exception(Resources.GetString("FusionInterfaceClose") + " " + Resources.GetString("failed") + " : " + ex.Message, ex);
			}
			CheckResults(ref handle, result, "FusionInterfaceClose");
		}

		/// <summary>
		/// Get handle object for the specified access type
		/// </summary>
		/// <param name="accessType">FusionAccessType. FusionAccessType.COMMAND_MODE or FusionAccessType.STATISTICS_MODE</param>
		/// <returns>handle</returns>
		internal static FINTRF_CONTEXTHANDLE GetHandle(FusionAccessType accessType) {
			// Returns the static field as it stands and never opens anything. Before a successful
			// OpenFusion for that mode, it holds only what the constructor created, or the field's
			// default if no instance has been constructed.
			if (accessType == FusionAccessType.COMMAND_MODE)
				return m_CommandModeHandle;
			else
				return m_StatisticsModeHandle;
		}

		#endregion
		#region Common Fusion Interface

		/// <summary>
		/// Follows a fixed sequence: allocate the unmanaged buffer from the list object, call the
		/// native function, read the buffer back, then free it.
		/// </summary>
		public void GetVersion(ref FINTRF_CONTEXTHANDLE fusionHandle, AccessVersionInfoList versionInfoList) {
			IntPtr pInfoList = versionInfoList.AllocMarshalPtr();

			// Cast directly with no IsDefined check, so a code with no matching member reaches the
			// default case in CheckResults.
			FusionResults result = (FusionResults)FusionInterfaceGetVersions(ref fusionHandle, pInfoList);
			if (result != FusionResults.SUCCESS) {
				// The buffer is freed before CheckResults, because CheckResults throws for every
				// non-SUCCESS value and the unmarshal and free lines below would otherwise not
				// run.
				versionInfoList.FreeMarshalPtr(pInfoList);
				CheckResults(ref fusionHandle, result, "FusionGetVersion");
			}

			// Reached only on SUCCESS; reads the native data starting at offset 0 of the buffer.
			versionInfoList.UnmarshalFrom(pInfoList, 0);
			versionInfoList.FreeMarshalPtr(pInfoList);
		}

		/// <summary>
		/// Same allocate, call, unmarshal, free sequence as GetVersion; the component id is passed
		/// to the native side as an unsigned value.
		/// </summary>
		internal void GetVersionsEx(ref FINTRF_CONTEXTHANDLE fusionHandle, AccessVersionExList versionsExList, VersionExComponentID nComponentID) {
			IntPtr pInfoList = versionsExList.AllocMarshalPtr();

			FusionResults result = (FusionResults)FusionInterfaceGetVersionsEx(ref fusionHandle, pInfoList, (uint)nComponentID);
			if (result != FusionResults.SUCCESS) {
				versionsExList.FreeMarshalPtr(pInfoList);
				CheckResults(ref fusionHandle, result, "FusionGetVersionsEx");
			}

			versionsExList.UnmarshalFrom(pInfoList, 0);
			versionsExList.FreeMarshalPtr(pInfoList);
		}

		/// <summary>
		/// This wrapper and the ones after it return the raw native code without calling
		/// CheckResults, so the caller must test for SUCCESS itself.
		/// </summary>
		internal FusionResults DataExportWLANOptions(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_ExportImportOptions options) {
			FusionResults result = (FusionResults)FusionInterfaceDataExportWLANOptions(ref fusionHandle, ref options);
			return result;
		}

		internal FusionResults DataImportWLANOptions(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_ExportImportOptions options) {
			FusionResults result = (FusionResults)FusionInterfaceDataImportWLANOptions(ref fusionHandle, ref options);
			return result;
		}

		/// <summary>
		/// fileName goes to the native call unchanged; a null or bad name is reported only through
		/// the returned code.
		/// </summary>
		internal FusionResults SaveDataStructModeText(ref FINTRF_CONTEXTHANDLE fusionHandle, string fileName) {
			FusionResults result = (FusionResults)FusionInterfaceSaveDataStructModeText(ref fusionHandle, fileName);
			return result;
		}

		internal FusionResults AccessControlAll(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_AccessControl accessControl) {
			FusionResults result = (FusionResults)FusionInterfaceAccessControlAll(ref fusionHandle, ref accessControl);
			return result;
		}

		internal FusionResults ImportPAC(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_ImportPAC importPAC) {
			FusionResults result = (FusionResults)FusionInterfaceImportPAC(ref fusionHandle, ref importPAC);
			return result;
		}

		/// <summary>
		/// Returns the native code as is, with no exception wrapping, even if the call itself fails
		/// to run.
		/// </summary>
		internal FusionResults ResetOptions(ref FINTRF_CONTEXTHANDLE fusionHandle) {
			FusionResults result = (FusionResults)FusionInterfaceResetOptions(ref fusionHandle);
			return result;
		}

		internal FusionResults ResetDataStore(ref FINTRF_CONTEXTHANDLE fusionHandle) {
			FusionResults result = (FusionResults)FusionInterfaceResetFusionDataStore(ref fusionHandle);
			return result;
		}

		/// <summary>
		/// The store struct goes by ref in both directions, so export results come back in the
		/// caller's struct.
		/// </summary>
		internal FusionResults ExportDataStore(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_ExportImportStore store) {
			FusionResults result = (FusionResults)FusionInterfaceDataExportWLANStore(ref fusionHandle, ref store);
			return result;
		}

		internal FusionResults ImportDataStore(ref FINTRF_CONTEXTHANDLE fusionHandle, ref FINTRF_ExportImportStore store) {
			FusionResults result = (FusionResults)FusionInterfaceDataImportWLANStore(ref fusionHandle, ref store);
			return result;
		}
		#endregion

		#region Fusion Log Diagnostics
		/// <summary>
		/// Public function to Save the logging info in Fusion into a user application file
		/// </summary>
		/// <param name="fusionHandle">Context handle for Fusion service</param>
		/// <param name="fileName">File name for the Log file</param>
		/// <returns>Result of the native call or throws an exception</returns>
		public FusionResults SaveWirelessLog(ref FINTRF_CONTEXTHANDLE fusionHandle, string fileName) {
			// The returned native code is not checked, so a failing save still returns normally
			// with its error code. Only an exception from the call itself is converted.
			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try {
				result = (FusionResults)FusionInterfaceSaveWirelessLog(ref fusionHandle, fileName);
			}
			catch (Exception ex) {
				// The assignment never completed, so result is still UNKNOWN_ERROR and the
				// exception carries that code, with the caught exception's message.
				throw new OperationFailureException(Resources.GetString("FusionInterfaceSaveWirelessLog") + " " + Resources.GetString("failed") + " : " + ex.Message, (int)result);
			}
			return result;
		}

		/// <summary>
		///  Public function to clear the logging info in Fusion
		/// </summary>
		/// <param name="fusionHandle">Context handle for Fusion service</param>
		/// <returns>Result of the native call or throws an exception</returns>
		public FusionResults ClearWirelessLog(ref FINTRF_CONTEXTHANDLE fusionHandle) {
			// As in SaveWirelessLog, a native error code is returned rather than thrown.
			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try {
				result = (FusionResults)FusionInterfaceClearWirelessLog(ref fusionHandle);
			}
			catch {
				// The caught exception is not available here, so the message ends with the name of
				// result, which is UNKNOWN_ERROR on this path.
				throw new OperationFailureException(Resources.GetString("FusionInterfaceClearWirelessLog") + " " + Resources.GetString("failed") + " :" + result.ToString(), (int)result);
			}
			return result;
		}

		/// <summary>
		/// Public function to set the wireless log size (32k to1Meg)
		/// </summary>
		/// <param name="fusionHandle">Context handle for Fusion service</param>
		/// <param name="fileSize">WirelessLog defauat size 128k (128 x 1024 / 32 = 4K Entries). 
		/// The log size can be a min of 32k to max 1M. It should be set in multiples of 32k (32 x 1024)</param>
		/// <returns>FusionResults.SUCCESS or throws an exception</returns>
		public FusionResults SetWirelessLogSize(ref FINTRF_CONTEXTHANDLE fusionHandle, int fileSize) {
			// In the default unchecked context, a negative fileSize wraps to a large unsigned
			// value, for example -1 becomes 4294967295, and only the native side judges the range.
			FusionResults result = FusionResults.UNKNOWN_ERROR;
			try {
				result = (FusionResults)FusionInterfaceSetWirelessLogSize(ref fusionHandle, (uint)fileSize);
				// The exception CheckResults throws here is caught by the catch below and
				// replaced. Example: the native side returns FAPI_FAILURE, CheckResults throws
				// with the native last-error text, and the caller instead gets "...failed
				// :FAPI_FAILURE" with FAPI_FAILURE's code.
				if (result != FusionResults.SUCCESS)
					CheckResults(ref fusionHandle, result, "SetWirelessLogSize");
			}
			catch {
				// Unlike the other log methods, result here already holds the native code when
				// CheckResults threw, so the message and code reflect it.
				throw new OperationFailureException(Resources.GetString("FusionInterfaceSetWirelessLogSize") + " " + Resources.GetString("failed") + " :" + result.ToString(), (int)result);
			}
			// Reached only when the native call returned SUCCESS.
			return result;

		}

		#endregion

		/// <summary>
		/// Returns normally only for SUCCESS. Every other value, named or not, throws
		/// OperationFailureException carrying the numeric code. nativeFunction is looked up as a
		/// resource key to build the message, so callers pass names that have matching resource
		/// entries.
		/// </summary>
		internal static void CheckResults(ref FINTRF_CONTEXTHANDLE fusionHandle, FusionResults result, string nativeFunction) {
			#region Results Check
			// Filled only in the FAPI_FAILURE branch, with the native last-error text.
			string lastError = "";
			switch (result) {
				// Most cases join the localized function name, the localized word for failure, and
				// a localized text looked up by the error's own name.
				case FusionResults.ERROR_HANDLE_INVALID: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_HANDLE_INVALID"), (int)result);
				case FusionResults.ERROR_COMM_MODE_IN_USE: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_COMM_MODE_IN_USE"), (int)result);
				case FusionResults.ERROR_STAT_MODE_LIMIT: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_STAT_MODE_LIMIT"), (int)result);
				case FusionResults.ERROR_MEMORY_ALLOCATION: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_MEMORY_ALLOCATION"), (int)result);
				case FusionResults.ERROR_INVALID_ACCESS_TYPE: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_INVALID_ACCESS_TYPE"), (int)result);
				// FAPI_FAILURE asks the native layer for its last error through the same handle
				// and puts that text in the message.
				case FusionResults.FAPI_FAILURE:	// Error happened in Fusion Native layer
					try {
						// get the last error to understand what happened
						try {
							// The buffer length starts at 256 characters (MAX_PATH_LENGTH) and
							// matches the buffer passed to it. The return value of
							// FusionInterfaceGetLastError is not checked.
							int errorBufferLength = MAX_PATH_LENGTH;
							StringBuilder charBuffer = new StringBuilder(errorBufferLength);
							FusionInterfaceGetLastError(ref fusionHandle, charBuffer, ref errorBufferLength);
							lastError = charBuffer.ToString();
						}
						catch {
							// This throw lands in the outer catch below, which replaces it. A
							// failing FusionInterfaceGetLastError therefore surfaces as a failure
							// of nativeFunction with no detail text.
							throw new OperationFailureException(Resources.GetString("FusionInterfaceGetLastError") + " " + Resources.GetString("failed") + " : ", (int)result);
						}
					}
					catch {
						throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : ", (int)result);
					}
					// Normal FAPI_FAILURE exit: the message ends with whatever text the native
					// side wrote, which may be empty.
					throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + lastError, (int)result);

				case FusionResults.ERROR_TEXT_LEN: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_TEXT_LEN"), (int)result);
				case FusionResults.ERROR_FUSION_PUBLIC_DLL_LOAD_FAILED: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_FUSION_PUBLIC_DLL_LOAD_FAILED"), (int)result);
				case FusionResults.ERROR_FUSION_PUBLIC_DLL_UNLOAD_FAILED: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_FUSION_PUBLIC_DLL_UNLOAD_FAILED"), (int)result);
				case FusionResults.ERROR_PTR_OPENFUSIONAPI_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_PTR_OPENFUSIONAPI_NULL"), (int)result);
				case FusionResults.ERROR_PTR_CLOSEFUSIONAPI_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_PTR_CLOSEFUSIONAPI_NULL"), (int)result);
				case FusionResults.ERROR_PTR_COMMANDFUSIONAPI_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_PTR_COMMANDFUSIONAPI_NULL"), (int)result);

				// The two version-mismatch cases ignore nativeFunction and quote the version
				// string from the latest open call, so the message is the same whichever call
				// produced the code.
				case FusionResults.ERROR_VERSION_NEWER: throw new OperationFailureException(Resources.GetString("NewerAndIncompatibleFusionInterfaceDLL") + " " + FusionInterfaceVersionDetected + " " + Resources.GetString("found") + ". Expected version is " + FUSION_INTERFACE_EXPECTED_VERSION + " " + Resources.GetString("OrHigherVersionHavingTheFormat") + " " + FUSION_INTERFACE_EXPECTED_VERSION_FORMAT, (int)result); // use this variable to detect the fusionInterfaceDLL version
				case FusionResults.ERROR_VERSION_OLDER: throw new OperationFailureException(Resources.GetString("OlderAndIncompatibleFusionInterfaceDLL") + " " + FusionInterfaceVersionDetected + " " + Resources.GetString("found") + ". Expected version is " + FUSION_INTERFACE_EXPECTED_VERSION + " " + Resources.GetString("OrHigherVersionHavingTheFormat") + " " + FUSION_INTERFACE_EXPECTED_VERSION_FORMAT, (int)result); // use this variable to detect the fusionInterfaceDLL version
				case FusionResults.ERROR_VERSION_FORMAT: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_VERSION_FORMAT"), (int)result);
				case FusionResults.ERROR_INVAILD_AUTHENTICATION_SUBTYPE: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_INVAILD_AUTHENTICATION_SUBTYPE"), (int)result);
				case FusionResults.ERROR_INVAILD_ENCRYPTION_TYPE: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_INVAILD_ENCRYPTION_TYPE"), (int)result);
				case FusionResults.ERROR_INVAILD_SERVER_CERTIFICATE_TYPE: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_INVAILD_SERVER_CERTIFICATE_TYPE"), (int)result);
				case FusionResults.ERROR_INVAILD_USER_CERTIFICATE_TYPE: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_INVAILD_USER_CERTIFICATE_TYPE"), (int)result);
				case FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_NULL_ARGUMENT_NOT_ALLOWED"), (int)result);
				case FusionResults.ERROR_INVALID_POWER_STATE: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_INVALID_POWER_STATE"), (int)result);
				case FusionResults.ERROR_TEXT_LEN_INSUFFICIENT: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_TEXT_LEN_INSUFFICIENT"), (int)result);
				case FusionResults.ERROR_NOT_SUPPORTED: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ERROR_NOT_SUPPORTED"), (int)result);
				case FusionResults.UNKNOWN_ERROR:throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("UNKNOWN_ERROR"), (int)result);
				// Here the resource keys differ from the enum member names, so adding a case means
				// adding a matching resource entry under the key written here.
				case FusionResults.ERROR_PROFILEID_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ProfileIDNULL"), (int)result);
				case FusionResults.ERROR_PROFILEID_LENGTH_EXCEEDED: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ProfileIDLengthExceeded"), (int)result);
				case FusionResults.ERROR_FILENAME_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("FileNameNULL"), (int)result);
				case FusionResults.ERROR_PROFILE_LIST_REF_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("ProfileListReferenceNULL"), (int)result);
				case FusionResults.ERROR_ADAPTER_LIST_REF_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("AdapterListReferenceNULL"), (int)result);
				case FusionResults.ERROR_VERSION_LIST_REF_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("VersionListReferenceNULL"), (int)result);
				case FusionResults.ERROR_DWORD_REF_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("NativeDWORDReferenceNULL"), (int)result);
				case FusionResults.ERROR_STRUCT_REF_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("NativeStructReferenceNULL"), (int)result);
				case FusionResults.ERROR_TCHAR_REF_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("NativeTCHARReferenceNULL"), (int)result);
				case FusionResults.ERROR_VERSION_STRING_NOT_FOUND: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("VersionStringNotFound"), (int)result);
				case FusionResults.ERROR_OLDER_FUSION_BULID_VERSION: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("OldFusionBuildVersion"), (int)result);
				// From here on, the enum member name is appended as a literal string rather than
				// looked up in resources, so this part of the message is not localized.
				case FusionResults.ERROR_IEEE8021X_CREDSETTINGS_DOMAIN_LENGTH_HIGHER_THAN_64: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_IEEE8021X_CREDSETTINGS_DOMAIN_LENGTH_HIGHER_THAN_64", (int)result);
				case FusionResults.ERROR_IEEE8021X_CREDSETTINGS_IDENTITY_LENGTH_HIGHER_THAN_64: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_IEEE8021X_CREDSETTINGS_IDENTITY_LENGTH_HIGHER_THAN_64", (int)result);
				case FusionResults.ERROR_USERCREDS_DOMAIN_LENGTH_HIGHER_THAN_64: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_USERCREDS_DOMAIN_LENGTH_HIGHER_THAN_64", (int)result);
				case FusionResults.ERROR_USERCREDS_IDENTITY_LENGTH_HIGHER_THAN_64: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_USERCREDS_IDENTITY_LENGTH_HIGHER_THAN_64", (int)result);
				case FusionResults.ERROR_USERCREDS_PASSWORD_LENGTH_HIGHER_THAN_64: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_USERCREDS_PASSWORD_LENGTH_HIGHER_THAN_64", (int)result);
				case FusionResults.ERROR_WEP_PASSPHRASE_LENGTH_HIGHER_THAN_32: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_WEP_PASSPHRASE_LENGTH_HIGHER_THAN_32", (int)result);
				case FusionResults.ERROR_NPCS_RADIO_DISABLE: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_NPCS_RADIO_DISABLE", (int)result);
				case FusionResults.ERROR_MISSING_SECURITY_TYPE: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_MISSING_SECURITY_TYPE", (int)result);
				case FusionResults.ERROR_INVALID_USAGE_CCKM_WITH_CCXFLAGS: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_INVALID_USAGE_CCKM_WITH_CCXFLAGS", (int)result);
				case FusionResults.FINTRF_ERROR_BUFFER_EXCEED: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "FINTRF_ERROR_BUFFER_EXCEED", (int)result);
				case FusionResults.FINTRF_ERROR_AC_PASSWORD_LENGTH_HIGHER_THAN_64: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "FINTRF_ERROR_AC_PASSWORD_LENGTH_HIGHER_THAN_64", (int)result);
				case FusionResults.FINTRF_ERROR_REF_NULL: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "FINTRF_ERROR_REF_NULL", (int)result);
				case FusionResults.FINTRF_ERROR_USERCERTIFICATE_HASH_LENGTH_HIGHER_THAN_65: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "FINTRF_ERROR_USERCERTIFICATE_HASH_LENGTH_HIGHER_THAN_65", (int)result);

				case FusionResults.ERROR_NOT_SUPPORTED_FAST_ROAMING_WITH_PERFORMANCE_SETTING: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_NOT_SUPPORTED_FAST_ROAMING_WITH_PERFORMANCE_SETTING", (int)result);
				case FusionResults.ERROR_NOT_SUPPORTED_CCXFLAGS_WITH_FAST_ROAMING: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_NOT_SUPPORTED_CCXFLAGS_WITH_FAST_ROAMING", (int)result);
				case FusionResults.ERROR_NOT_SUPPORTED_AESALLOWMIXEDMODE_WITH_PERFORMANCE_SETTING: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_NOT_SUPPORTED_AESALLOWMIXEDMODE_WITH_PERFORMANCE_SETTING", (int)result);
				case FusionResults.ERROR_NOT_SUPPORTED_AESALLOWMIXEDMODE_WITH_FAST_ROAMING: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_NOT_SUPPORTED_AESALLOWMIXEDMODE_WITH_FAST_ROAMING", (int)result);
				case FusionResults.ERROR_NOT_SUPPORTED_AESALLOWMIXEDMODE_WITH_PERFORMANCE_SETTING_FAST_ROAMING: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_NOT_SUPPORTED_AESALLOWMIXEDMODE_WITH_PERFORMANCE_SETTING_FAST_ROAMING", (int)result);
				case FusionResults.ERROR_NOT_SUPPORTED_CCXFLAGS_WITH_PERFORMANCE_SETTING_FAST_ROAMING: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + "ERROR_NOT_SUPPORTED_CCXFLAGS_WITH_PERFORMANCE_SETTING_FAST_ROAMING", (int)result);

				
				// Catches every code without its own case, including undefined values cast
				// directly in GetVersion and GetVersionsEx.
				default: throw new OperationFailureException(Resources.GetString(nativeFunction) + " " + Resources.GetString("failed") + " : " + Resources.GetString("Unsupported feature"), (int)result);
				// Listed after default but still matched by value; it is the only case that leaves
				// the switch without throwing.
				case FusionResults.SUCCESS: break;
			}
			#endregion
		}
	}
}
