/*
 * Exposes a reader's general-purpose input ports as a 1-based collection of Port objects that read
 * and set port settings through CAPIAccess on the shared reader handle. Enable writes a byte flag
 * to the reader. IsEnabled and PortState each make a fresh GetGPIState query and use only one of
 * its two outputs. PortState converts the library-wide port-state enum into the nested enum
 * declared here, which adds an UNKNOWN value.
 */
using System;
using System.Collections;
using System.Text;

namespace Symbol.RFID3
{
	public class GPIs
	{
		/// <summary>
		/// GPI State
		/// </summary>
		public enum GPI_PORT_STATE
		{
			GPI_PORT_STATE_LOW    = 0,
			GPI_PORT_STATE_HIGH   = 1,
			GPI_PORT_STATE_UNKNOWN= 2
		}

		private ArrayList				m_GPIPorts;
		internal IntPtr					m_hReaderHandle;

		public int Length 
		{
			get { return m_GPIPorts.Count; }
		}
		/// <summary>
		/// Valid indices run from 1 to Length; this[1] returns the first port, and 0 or Length+1
		/// throws InvalidUsageException.
		/// </summary>
		public Port this[int index] {
			get {		
				if ((0 < index) && (index <= m_GPIPorts.Count))
					return (Port)m_GPIPorts[index - 1];
				throw new InvalidUsageException("GPI_PORT[] : ", Resources.GetString("ERROR_INDEXOUTOFRANGE"));
			}
		}

		/// <summary>
		/// Port numbers are the loop position plus 1, so a count of 2 creates ports 1 and 2.
		/// </summary>
		internal GPIs(IntPtr hReaderHandle, UInt32 nNumGPOPort)
		{
			m_hReaderHandle = hReaderHandle;
			m_GPIPorts = new ArrayList();

			for (UInt32 nIdx=0; nIdx < nNumGPOPort; nIdx++)
			{
				Port gpiPort = new Port(m_hReaderHandle, nIdx+1);
				m_GPIPorts.Add(gpiPort);
			}
		}


		/// <summary>
		/// Translates to C RFID_GPI_PORT. 
		/// </summary>
		public class Port
		{
			private UInt32		m_nIndex;
			internal IntPtr		m_hReaderHandle;
			private Boolean		m_bIsEnabled;
			private	GPI_PORT_STATE		m_ePortState;

			internal Port(IntPtr hReaderHandle, UInt32 nIndex)
			{
				m_bIsEnabled = false;
				m_ePortState = GPI_PORT_STATE.GPI_PORT_STATE_LOW;

				m_nIndex = nIndex;
				m_hReaderHandle = hReaderHandle;
			}

			/// <summary>
			/// Write-only: the cached flag is set first and turned into 1 or 0 for the native call.
			/// Reading goes through IsEnabled, which queries the reader again instead of returning
			/// this cache.
			/// </summary>
			public bool Enable
			{
				set 
				{
					m_bIsEnabled	= value;

					byte enable = 0;
					if(true == m_bIsEnabled)	enable = 1;
					else enable = 0;

					RFIDResults Result = CAPIAccess.EnableGPIPort(m_hReaderHandle, m_nIndex, enable);
					
					if (RFIDResults.RFID_API_SUCCESS != Result )
					{
						ProcessErrorCode.ThrowException(m_hReaderHandle,
							"GPI-Port Enabled", Result ,
							true);
					}

				}
			}

			public bool IsEnabled
			{
				get 
				{ 
					Byte isEnabled			= 0;
					Symbol.RFID3.GPI_PORT_STATE GPIState			= Symbol.RFID3.GPI_PORT_STATE.GPI_PORT_STATE_LOW;

					RFIDResults Result = CAPIAccess.GetGPIState( m_hReaderHandle, m_nIndex, 
																ref isEnabled, ref GPIState );
					
					if (RFIDResults.RFID_API_SUCCESS != Result )
					{
						ProcessErrorCode.ThrowException(m_hReaderHandle,
							"GPI-Port IsEnabled", Result ,
							true);
					}

					// Any nonzero byte from the reader counts as enabled.
					if( 0 == isEnabled )
					{
						m_bIsEnabled = false;
					}
					else
					{
						m_bIsEnabled = true;
					}
					
					return m_bIsEnabled;
				}

			}

			public GPI_PORT_STATE PortState
			{
				get 
				{ 
					Byte isEnabled			= 0;
					Symbol.RFID3.GPI_PORT_STATE GPIState			= Symbol.RFID3.GPI_PORT_STATE.GPI_PORT_STATE_LOW;

					RFIDResults Result = CAPIAccess.GetGPIState( m_hReaderHandle, m_nIndex, 
						ref isEnabled, ref GPIState );
					
					if (RFIDResults.RFID_API_SUCCESS != Result )
					{
						ProcessErrorCode.ThrowException(m_hReaderHandle,
							"GPI-Port State", Result ,
							true);
					}

					// GPIState uses the namespace-level Symbol.RFID3.GPI_PORT_STATE, not the
					// nested enum of the same name. Values other than HIGH and LOW map to UNKNOWN.
					if ( Symbol.RFID3.GPI_PORT_STATE.GPI_PORT_STATE_HIGH == GPIState)
					{
						m_ePortState = GPI_PORT_STATE.GPI_PORT_STATE_HIGH;
					}
					else if ( Symbol.RFID3.GPI_PORT_STATE.GPI_PORT_STATE_LOW == GPIState )
					{
						m_ePortState = GPI_PORT_STATE.GPI_PORT_STATE_LOW;
					}
					else 
					{
						m_ePortState = GPI_PORT_STATE.GPI_PORT_STATE_UNKNOWN;
					}

					return m_ePortState;
				}

			}

		} // End of GPIPort class



	} // End of GPIPorts class

}// End of RFIDLib namespace
