/*
 * Exposes a reader's general-purpose output ports as a 1-based collection of Port objects whose
 * state is read from and written to the reader through CAPIAccess on the shared handle. Each read
 * queries the reader rather than returning the cached m_ePortState. Each write converts the nested
 * FALSE/TRUE enum to a 0 or 1 byte.
 */
using System;
using System.Collections;
using System.Text;

namespace Symbol.RFID3
{
	public class GPOs
	{
		/// <summary>
		/// GPO State
		/// </summary>
		public enum GPO_PORT_STATE
		{
			FALSE = 0,
			TRUE = 1
		}

		private ArrayList				m_GPOPorts;
		internal IntPtr					m_hReaderHandle;

		public int Length 
		{
			get { return m_GPOPorts.Count; }
		}
		/// <summary>
		/// 1-based, as in GPIs: indices 1 to Length are valid, and anything else throws
		/// InvalidUsageException.
		/// </summary>
		public Port this[int index] {
			get {		
				if ((0 < index) && (index <= m_GPOPorts.Count))
					return (Port)m_GPOPorts[index - 1];
				throw new InvalidUsageException("GPO_PORT[] : ", Resources.GetString("ERROR_INDEXOUTOFRANGE"));
			}
		}

		internal GPOs(IntPtr hReaderHandle, UInt32 nNumGPOPort)
		{
			m_hReaderHandle = hReaderHandle;
			m_GPOPorts = new ArrayList();

			for (UInt32 nIdx=0; nIdx < nNumGPOPort; nIdx++)
			{
				Port gpoPort = new Port(m_hReaderHandle, nIdx+1);
				m_GPOPorts.Add(gpoPort);
			}
		}


		/// <summary>
		/// Translates to C RFID_GPO_PORT.
		/// </summary>
		public class Port
		{
			private UInt32		m_nIndex;
			internal IntPtr		m_hReaderHandle;
			private	GPO_PORT_STATE		m_ePortState;

			internal Port(IntPtr hReaderHandle, UInt32 nIndex)
			{
				m_nIndex = nIndex;
				m_hReaderHandle = hReaderHandle;
				m_ePortState = GPO_PORT_STATE.FALSE;

				// don't initialize the gpo hardware
				// results could be dislikeable
			}

			public GPO_PORT_STATE PortState
			{
				get 
				{ 
					Byte portState = 0;

					RFIDResults Result = CAPIAccess.GetGPOState(m_hReaderHandle, m_nIndex, ref portState);
					
					if (RFIDResults.RFID_API_SUCCESS != Result )
					{
						ProcessErrorCode.ThrowException(m_hReaderHandle,
							"GPO Get PortState", Result ,
							true);
					}

					// Any nonzero byte reads back as TRUE.
					if(0 == portState ) m_ePortState = GPO_PORT_STATE.FALSE;
					else m_ePortState = GPO_PORT_STATE.TRUE;

					return m_ePortState;
				}

				set 
				{
					m_ePortState					= value;

					Byte portState;

					// Only FALSE maps to 0; TRUE, or any other value cast to the enum, sends 1.
					if( GPO_PORT_STATE.FALSE == m_ePortState) portState = 0;
					else portState = 1;
	
					RFIDResults Result = CAPIAccess.SetGPOState(m_hReaderHandle, m_nIndex, portState);
					
					if (RFIDResults.RFID_API_SUCCESS != Result )
					{
						ProcessErrorCode.ThrowException(m_hReaderHandle,
							"GPO Set PortState", Result ,
							true);
					}
				}
			}
		} // End of GPOPort class

	} // End of GPOPorts class

}// End of RFIDLib namespace
