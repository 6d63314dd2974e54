/*
 * Wraps three EMDKServices.dll entry points for barcode scanning and Bluetooth pairing or
 * unpairing. Each wrapper builds fresh SCAN_INFO, PAIR_INFO and NOTIFY_INFO structs and passes
 * them to the native call by reference. On SUCCESS, it copies the values the native side wrote
 * back into the caller's ScanInfo, BluetoothInfo and NotificationInfo objects through their
 * internal fields. The scan-and-pair and scan-and-unpair paths fill the structs from the caller's
 * settings through CopyToStructs, while GetInfo sends only the struct sizes. Any other result
 * leaves the caller's objects unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Symbol.PowerTools
{
	internal class ScanAndPairPInvokes
	{
		#region ScanAndPair Params
		/// <summary>
		/// Passing the structs by reference lets the native side read the caller's settings and
		/// write its results into the same memory.
		/// </summary>
		[DllImport("EMDKServices.dll", EntryPoint="ScanAndPairEx", SetLastError = true)]
		internal static extern UInt32 ScanAndPairEx( ref SCAN_INFO lpScanInfo, 
													 ref PAIR_INFO lpPairInfo, 
													 ref NOTIFY_INFO lpNotifyInfo );

		[DllImport("EMDKServices.dll", EntryPoint="ScanAndUnPairEx", SetLastError = true)]
		internal static extern UInt32 ScanAndUnPairEx( ref SCAN_INFO lpScanInfo, 
													   ref PAIR_INFO lpPairInfo, 
													   ref NOTIFY_INFO lpNotifyInfo );

		[DllImport("EMDKServices.dll", EntryPoint="GetInfo", SetLastError = true)]
		internal static extern UInt32 GetInfo( ref SCAN_INFO lpScanInfo, 
											   ref PAIR_INFO lpPairInfo, 
											   ref NOTIFY_INFO lpNotifyInfo );

		#endregion ScanAndPairParams

		internal ScanAndPairPInvokes() {}

		#region ScanAndPair
		
		/// <summary>
		/// Returns the native code cast to ScanAndPairResults. On success, it writes back the
		/// scanned data, the timeout, the device name and address, and both port numbers.
		/// </summary>
		internal ScanAndPairResults ScanAndPairWrapper( ScanInfo scan, BluetoothInfo bluetooth, NotificationInfo notify )
		{
			ScanAndPairResults result;
			SCAN_INFO	scanInfo	= new SCAN_INFO();
			PAIR_INFO	pairInfo	= new PAIR_INFO();
			NOTIFY_INFO notifyInfo  = new NOTIFY_INFO();
			
			CopyToStructs(ref scanInfo, ref pairInfo, ref notifyInfo, scan, bluetooth, notify);

			result = (ScanAndPairResults) ScanAndPairEx( ref scanInfo, ref pairInfo, ref notifyInfo );
			
			if( result == ScanAndPairResults.SUCCESS )
			{
				scan.m_sScannedData								= scanInfo.szScannedData ;
				scan.m_nScanTimeout								= scanInfo.dwScanTimeout;

				bluetooth.m_sName								= pairInfo.szBTName;
				bluetooth.m_sAddress							= pairInfo.szBTAddress;
				bluetooth.m_nLocalComPort						= pairInfo.LocalCOMPort;
				bluetooth.m_nRFCOMMPort							= pairInfo.RFCOMMPort;
			}
			return result;
		}

		/// <summary>
		/// Follows the same flow as ScanAndPairWrapper. On success, it copies back only the scanned
		/// data, the timeout, the name and the address, so the port fields keep their earlier
		/// values.
		/// </summary>
		internal ScanAndPairResults ScanAndUnPairWrapper( ScanInfo scan, BluetoothInfo bluetooth, NotificationInfo notify )
		{
			ScanAndPairResults result;
			SCAN_INFO	scanInfo	= new SCAN_INFO();
			PAIR_INFO	pairInfo	= new PAIR_INFO();
			NOTIFY_INFO notifyInfo  = new NOTIFY_INFO();
			
			CopyToStructs(ref scanInfo, ref pairInfo, ref notifyInfo, scan, bluetooth, notify);

			result = (ScanAndPairResults) ScanAndUnPairEx( ref scanInfo, ref pairInfo, ref notifyInfo );
			
			if( result == ScanAndPairResults.SUCCESS )
			{
				scan.m_sScannedData								= scanInfo.szScannedData ;
				scan.m_nScanTimeout								= scanInfo.dwScanTimeout;

				bluetooth.m_sName								= pairInfo.szBTName;
				bluetooth.m_sAddress							= pairInfo.szBTAddress;
				
			}
			return result;
		}

		/// <summary>
		/// Skips CopyToStructs, so none of the caller's settings reach the native call. On success,
		/// it reads back the scanner, trigger and data types, the scanned data, all Bluetooth
		/// fields and the notify type.
		/// </summary>
		internal ScanAndPairResults GetInfoWrapper( ScanInfo scan, BluetoothInfo bluetooth, NotificationInfo notify )
		{
			ScanAndPairResults		result;
			SCAN_INFO				scanInfo	= new SCAN_INFO();
			PAIR_INFO				pairInfo	= new PAIR_INFO();
			NOTIFY_INFO				notifyInfo  = new NOTIFY_INFO();

			// Only dwAllocated is set here; dwUsed keeps its default of zero.
			scanInfo.StructInfo.dwAllocated	= (UInt32) Marshal.SizeOf(typeof(SCAN_INFO));
			pairInfo.StructInfo.dwAllocated	= (UInt32) Marshal.SizeOf(typeof(PAIR_INFO));
			notifyInfo.StructInfo.dwAllocated = (UInt32) Marshal.SizeOf(typeof(NOTIFY_INFO));

			result								= (ScanAndPairResults) GetInfo( ref scanInfo, ref pairInfo, ref notifyInfo );

			if( result == ScanAndPairResults.SUCCESS ) 
			{
				scan.m_nScanTimeout								= scanInfo.dwScanTimeout;
				scan.m_ScannerType								= scanInfo.scannerType;	
				scan.m_TriggerType								= scanInfo.triggerType;
				scan.m_ScannedDataType							= scanInfo.scannedDataType;
				scan.m_sScannedData								= scanInfo.szScannedData;
				bluetooth.m_sName								= pairInfo.szBTName;
				bluetooth.m_sAddress							= pairInfo.szBTAddress;
				bluetooth.m_nLocalComPort						= pairInfo.LocalCOMPort;
				bluetooth.m_nRFCOMMPort							= pairInfo.RFCOMMPort;
				notify.m_NotifyType								= notifyInfo.notifyType;
			}
			return result;
		}

		/// <summary>
		/// Sets both dwAllocated and dwUsed to the full marshaled size of each struct before it
		/// copies the caller's settings.
		/// </summary>
		internal void CopyToStructs( ref SCAN_INFO scanInfo, ref PAIR_INFO pairInfo, ref NOTIFY_INFO notifyInfo, 
									 ScanInfo scan, BluetoothInfo bluetooth, NotificationInfo notify )
		{
			scanInfo.StructInfo.dwAllocated					= (UInt32) Marshal.SizeOf(typeof(SCAN_INFO)); 
			scanInfo.StructInfo.dwUsed						= (UInt32) Marshal.SizeOf(typeof(SCAN_INFO));
			scanInfo.dwScanTimeout							= scan.ScanTimeout;
			scanInfo.scannerType							= scan.ScannerType;
			scanInfo.triggerType							= scan.TriggerType;
			scanInfo.scannedDataType						= scan.ScannedDataType;

			pairInfo.StructInfo.dwAllocated					= (UInt32) Marshal.SizeOf(typeof(PAIR_INFO)); 
			pairInfo.StructInfo.dwUsed						= (UInt32) Marshal.SizeOf(typeof(PAIR_INFO));
			// When m_bAlwaysScan is true, empty strings are sent in place of the stored device
			// name and address.
			if (bluetooth.m_bAlwaysScan == true)
			{
				pairInfo.szBTName								= String.Empty;
				pairInfo.szBTAddress							= String.Empty;
			}
			else
			{
				pairInfo.szBTName								= bluetooth.Name;
				pairInfo.szBTAddress							= bluetooth.Address;
			}
			pairInfo.LocalCOMPort							= bluetooth.LocalComPort;
			pairInfo.RFCOMMPort								= bluetooth.RFCOMMPort;

			// The 16-byte PIN buffer starts zero-filled, and the ASCII bytes are copied from
			// offset 0, so "1234" fills 4 bytes and leaves 12 zeros. A PIN longer than 16 bytes
			// makes CopyTo throw ArgumentException.
			pairInfo.szPIN = new byte[16];
			byte[] systPin									= ASCIIEncoding.ASCII.GetBytes(bluetooth.m_sPIN);
			systPin.CopyTo(pairInfo.szPIN, 0);
			
			notifyInfo.StructInfo.dwAllocated				= (UInt32) Marshal.SizeOf(typeof(NOTIFY_INFO)); 
			notifyInfo.StructInfo.dwUsed					= (UInt32) Marshal.SizeOf(typeof(NOTIFY_INFO));
			// The notify type is copied as the caller set it, with no check of its value.
			notifyInfo.notifyType							= notify.NotifyType;
		}

		#endregion ScanAndPair
	}
}
