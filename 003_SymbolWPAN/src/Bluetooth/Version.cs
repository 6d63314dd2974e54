using System;

namespace Symbol.WPAN.Bluetooth
{
    /// <summary>
    /// The Version class specifies various software release 
    /// version information.
    /// </summary>
    public class Version
    {
        /// <summary>
        /// m_shci_version contains a manufacturer specific value that
        /// specifies the major version of the HCI. 
        /// </summary>
        private String m_shci_version;
        /// <summary>
        /// m_shci_revision contains a manufacturer specific value that 
        /// specifies the revision of the current version of the
        /// HCI.
        /// </summary>
        private String m_shci_revision;
        /// <summary>
        /// m_slmp_version contains a manufacturer specific value
        /// that specifies the version number of the LMP, this is not a 
        /// globally assigned version number value, e.g., if
        /// Bluetooth version 1.1 is used, this value will still be 
        /// 1.2.3 if the manufacturer has become 
        /// Bluetooth qualified based on 1.2 and all of the
        /// equipment changes have only been in the PCI 
        /// side of the host controller.
        /// </summary>
        private String m_slmp_version;
        /// <summary>
        /// m_slmp_subversion contains a manufacturer specific value that
        /// specifies the subversion of the LMP.
        /// </summary>
        private String m_slmp_subversion;
        /// <summary>
        /// m_sBTExplorerVersion contains a value that indicates which version
        /// of windows-ce the bluetooth device is present in.
        /// </summary>
        private String m_sBTExplorerVersion;
        /// <summary>
        /// This variable specifies whether this object is disposed or not.
        /// </summary>
        private Boolean m_bDisposed;

        /// <summary>
        /// used when the Version class is being instantiated.
        /// </summary>
        internal Version(BTH_STACK loadedStack, String BTExplorerVersion)
        {
            m_shci_version = "";
            m_shci_revision = "";
            m_slmp_version = "";
            m_slmp_subversion = "";
            // Stored exactly as given, including null.
            m_sBTExplorerVersion = BTExplorerVersion;
            m_bDisposed = false;
            // Only BTH_STACK_MS is queried. For any other stack the four HCI and LMP strings stay
            // "".
            if (loadedStack == BTH_STACK.MS_STACK)
            {
                byte hci_version = 0;
                short hci_revision = 0;
                byte lmp_version = 0;
                short lmp_subversion = 0;
                short manufacturer_name = 0;
                byte lmp_features = 0;

                BluetoothResults result = (BluetoothResults)MsBluetooth.BthReadLocalVersion(ref hci_version, ref hci_revision, ref lmp_version, ref lmp_subversion, ref manufacturer_name, ref lmp_features);
                // A failed read throws with the result code from the constructor, so no Version
                // object is created.
                if (result != BluetoothResults.SUCCESS)
                {
                    throw new Symbol.WPAN.Bluetooth.OperationFailureException("Version : " + Resources.GetString("ERROR_VERSION_FAIL"), result);
                }
                // Each value is printed as eight upper-case hex digits, zero-padded whatever its
                // width. Example: an hci_version of 3 becomes "00000003", and an hci_revision of
                // 0x1234 becomes "00001234".
                m_shci_version = hci_version.ToString("X8");
                m_shci_revision = hci_revision.ToString("X8");
                m_slmp_version = lmp_version.ToString("X8");
                m_slmp_subversion = lmp_subversion.ToString("X8");
            }
        }

        /// <summary>
        /// The finalizer and Dispose only set m_bDisposed, because no native resource is held.
        /// </summary>
        ~Version()
        {
            this.Dispose(false);
        }
        /// <summary>
        /// This internal method calls the dispose method
        /// </summary>
        internal void Dispose()
        {
            this.Dispose(true);
        }//end of dispose
        /// <summary>
        /// This method does the actual disposing.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            // A second call changes nothing, since the flag is set once and never cleared.
            if (!m_bDisposed)
            {
                m_bDisposed = true;
            }//end of if
        }//end of dispose
        /// <summary>
        /// This property returns a manufacturer specific
        /// value that specifies the major version of the HCI.
        /// </summary>
        public String HCI_Version
        {
            get
            {
                return m_shci_version;
            }
        }//end of property HCI_Version
        /// <summary>
        /// This property returns a manufacturer specific
        /// value that specifies the revision of the current version
        /// of the HCI.
        /// </summary>
        public String HCI_Revision
        {
            get
            {
                return m_shci_revision;
            }
        }//end of property HCI_Revision
        /// <summary>
        /// This property returns a manufacturer specific
        /// value that specifies the version number of the LMP, 
        /// this is not a globall assigned version number value,
        /// e.g., if Bluetooth version 1.1 is used, this value will 
        /// still be 1.2.3 if the manufacturer has become
        /// Bluetooth qualified based on 1.2 and all the 
        /// equpment changes have only been in the PCI side of
        /// the host controller.
        /// </summary>
        public String LMP_Version
        {
            get
            {
                return m_slmp_version;
            }
        }//end of property LMP_Version
        /// <summary>
        /// This property returns a manufacturer specific 
        /// value that specifies the subversion of the LMP.
        /// </summary>
        public String LMP_SubVersion
        {
            get
            {
                return m_slmp_subversion;
            }
        }//end of property LMP_SubVersion
        /// <summary>
        /// This property returns a value that specifies which 
        /// version of Microsoft Windows CE the bluetooth device
        /// was present in.
        /// </summary>
        public String BTExplorerVersion
        {
            get
            {
                return m_sBTExplorerVersion;
            }
        }
    }//end of version
}
