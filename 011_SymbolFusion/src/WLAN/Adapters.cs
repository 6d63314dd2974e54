using System;
using System.Collections;
using Symbol.Exceptions;


namespace Symbol.Fusion.WLAN
{
	/// <summary>
    /// The Adapters class represents the list of all Adapters present in the system.
    /// This is typically one.
    /// </summary>
    public class Adapters
    {
        #region constructor
        /// <summary>
        /// Used by the WLAN constructor to create an Adapters instance.
        /// </summary>
        internal Adapters(WLAN wLan)
        {
            m_bDisposed = false;
            m_clsWlan = wLan;
            // Add the new Adapters to our list.
            AccessWLANAdapterIDList adaptersData = new AccessWLANAdapterIDList();
            // Call down into the FusionProviders to get the list of Adapters data.
            m_clsWlan.m_clsWLANMarshal.GetWLANAdapters(ref m_clsWlan.m_FusionHandle, adaptersData);
            // Save off the list of adapters.
            int cnt = (int)adaptersData.dwItemCount;
            for (int i = 0; i < cnt; i++)
            {
                // Only the handles are kept. Profile construction later matches against these
                // handles through GetAdapter.
                m_Adapters.Add(new Adapter(wLan, adaptersData.WLANAdapter[i].dwAdapterHandle));
            }
        }
        #endregion

        #region "internal methods and defines"
        /// <summary>
        /// Dispose the Adapters info.  Called when the WLAN instance is disposed.
        /// </summary>
        internal void Dispose()
        {
            // We do not have any unmanaged objects to free, but mark the list as disposed.
            for (int i = 0; i < m_Adapters.Count; i++)
            {
                ((Adapter)m_Adapters[i]).Dispose();
            }
            m_bDisposed = true;
        }
        
        /// <summary>
        /// Returns the Adapter with the specified handle.
        /// </summary>
        internal Adapter GetAdapter(UInt32 adapterHandle)
        {
            // This looks through the indexer, so calling it after Dispose throws the disposed
            // error, not the unexpected-handle one.
            for (int i = 0; i < m_Adapters.Count; i++)
            {
                Adapter ada = this[i];
                if(ada.m_AdapterHandle == adapterHandle)
                {
                    return ada;
                }
            }
            // A handle that isn't in the list is an error, not a null result, so a profile bound
            // to an unknown adapter can't be built.
            throw new DebugModeException(Resources.GetString("GetAdapterUnexpectedHandle"), 101);
        }
        #endregion

        #region "public methods and properties"

        /// <summary>
        /// Returns the Adapter count.
        /// </summary>
        public Int32 Length
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    // Currently we do not allow adapters to be dynamically added and removed once Fusion is initialized.
                    // Therefore, the adapter count from initialization is guaranteed to be correct.
                    return m_Adapters.Count;
                }
            }
        }

        /// <summary>
        /// Return the adapter with the specified index in the adapter list.
        /// </summary>
        /// <param name="index">Index of adapter to retrieve.</param>
        /// <returns>Adapter located at specified index.</returns>
        public Adapter this[Int32 index]
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    return (Adapter)m_Adapters[index];
                }
            }
        }
        #endregion

        internal void InitializePowerMonitoring()
        {
            // This loops through Length and the indexer, so both throw once the list has been
            // disposed.
            for (int i = 0; i < Length; i++)
            {
                this[i].InitializePowerMonitoring();
            }
        }

        internal void InitializeAccesspointMonitoring()
        {
            for (int i = 0; i < Length; i++)
            {
                this[i].InitializeAccesspointMonitoring();
            }
        }

        // The WLAN instance that owns this instance.
        private WLAN m_clsWlan;
        // Holds the state of this object.  It is true if the Dispose method has been called.
        private bool m_bDisposed = false;
        // This internal list stores the list of Adapter objects.  Currently these objects will not be dynamically cerated
        // and destroyed; however, the Profiles objects they depend on may be added or removed.
        private ArrayList m_Adapters = new ArrayList();
    }
}
