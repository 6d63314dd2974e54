/*
 * Keeps one set of scan, Bluetooth and notification settings and passes those same three objects
 * to a native wrapper for every pair, unpair or defaults call. The constructor fills them through
 * GetDefaults, so callers change the objects returned by the properties before calling ScanAndPair
 * or ScanAndUnPair. Disposing only sets a flag, after which the guarded members throw.
 */
namespace Symbol.PowerTools
{
	using System;
	using System.Text;

	public class ScanAndPairTool
	{
		internal const int MAX_BTPIN_LENGTH = 15;

		private ScanInfo m_ScanInfo;
		private BluetoothInfo m_BluetoothInfo;
		private NotificationInfo m_NotificationInfo;

		private bool m_bDisposed;

		private ScanAndPairPInvokes m_ScanAndPairPInvokes;

		public ScanAndPairTool()
		{
			m_ScanInfo = new ScanInfo();
			m_BluetoothInfo = new BluetoothInfo();
			m_NotificationInfo = new NotificationInfo();

			m_ScanAndPairPInvokes = new ScanAndPairPInvokes();

			// Runs before any caller can reach the settings objects, so they start from whatever
			// the wrapper reads back rather than from their own initial values.
			GetDefaults();
		}


		public void Dispose()
		{
			if(m_bDisposed)
			{
				// A second Dispose call throws instead of being ignored.
				throw new Exception("Dispose : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}

			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if(!m_bDisposed)
			{
				// Only the flag changes; no native handle is released here.
				m_bDisposed = true;
			}
		}


		~ScanAndPairTool()
		{
			Dispose(false);
		}


		public ScanInfo ScanInfo
		{
			get
			{
				if(m_bDisposed)
				{
					throw new Exception("ScanInfo : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
				}

				return m_ScanInfo;
			}
		}
		

		public BluetoothInfo BluetoothInfo
		{
			get
			{
				if(m_bDisposed)
				{
					throw new Exception("BluetoothInfo : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
				}

				return m_BluetoothInfo;
			}
		}

		public bool AlwaysScan
		{
			get
			{
				// Unlike the other accessors this does not check the disposed flag, so it keeps
				// working after Dispose.
				return m_BluetoothInfo.m_bAlwaysScan;
			}
			set
			{
				m_BluetoothInfo.m_bAlwaysScan = value;
			}
		}

		public NotificationInfo NotificationInfo
		{
			get
			{
				if(m_bDisposed)
				{
					throw new Exception("NotificationInfo : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
				}

				return m_NotificationInfo;
			}
		}

		public ScanAndPairResults ScanAndPair()
		{
			if(m_bDisposed)
			{
				throw new Exception("ScanAndPair : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}

			// Clears any PIN left from an earlier call, since the same BluetoothInfo object is
			// reused.
			m_BluetoothInfo.m_sPIN = string.Empty;

			return m_ScanAndPairPInvokes.ScanAndPairWrapper(m_ScanInfo, m_BluetoothInfo, m_NotificationInfo);
		}

		public ScanAndPairResults ScanAndPair(string BluetoothAuthenticationPIN)
		{
			if(m_bDisposed)
			{
				throw new Exception("ScanAndPair : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}

			// A 15-character PIN passes; 16 throws before m_sPIN is changed.
			if(BluetoothAuthenticationPIN.Length > MAX_BTPIN_LENGTH)
			{
				throw new Exception("PIN : " + Resources.GetString("ERROR_MAXSTRINGLENGTH"));
			}

			m_BluetoothInfo.m_sPIN = BluetoothAuthenticationPIN;

			return m_ScanAndPairPInvokes.ScanAndPairWrapper(m_ScanInfo, m_BluetoothInfo, m_NotificationInfo);
		}

		public ScanAndPairResults ScanAndUnPair()
		{
			if(m_bDisposed)
			{
				throw new Exception("ScanAndUnPair : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}

			// The BluetoothInfo passed still holds whatever PIN the last ScanAndPair call set.
			return m_ScanAndPairPInvokes.ScanAndUnPairWrapper(m_ScanInfo, m_BluetoothInfo, m_NotificationInfo);
		}

		public ScanAndPairResults GetDefaults()
		{
			if(m_bDisposed)
			{
				throw new Exception("GetDefaults : " + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
			}

			return m_ScanAndPairPInvokes.GetInfoWrapper(m_ScanInfo, m_BluetoothInfo, m_NotificationInfo);
		}
	}
}
