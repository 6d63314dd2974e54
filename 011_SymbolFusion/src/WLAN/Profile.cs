using System;
using Symbol.Exceptions;
using Symbol.ResourceCoordination;


namespace Symbol.Fusion.WLAN
{
	/// <summary>
    /// The Profile class contains methods and properties used to manipulate a Profile.
    /// </summary>
    public class Profile
    {
        #region Constructor
        /// <summary>
        /// Used by the Profiles instance to create a Profile instance.
        /// </summary>
        internal Profile(WLAN wLan, FINTRF_WLANProfile profile)
        {
            m_bDisposed = false;
            m_clsWlan = wLan;
            // The native unsigned fields are cast straight to Int32, so values above
            // Int32.MaxValue become negative.
            m_nProfileType = (Int32)profile.dwProfileType;
            m_sName = profile.szProfileName;
            m_sProfileID = profile.szProfileID;
            m_nPriority = (Int32)profile.dwSSIDPriority;
            // Only a status of exactly 1 (GET_ENABLED) counts as enabled. Any other value reads as
            // disabled.
            if(1 == profile.dwProfileOperationalStatus)
            {
                m_bEnabled = true;
            }
            else
            {
                m_bEnabled = false;
            }

            UInt32 adapterHandle = profile.dwCurrentAdapterHandle;
            // GetAdapter throws if the handle isn't in the adapter list. A throw here aborts the
            // whole Refresh.
            m_CurrentAdapter = wLan.Adapters.GetAdapter(adapterHandle);
        }
        #endregion

        #region "internal methods and defines"
        /// <summary>
        /// Dispose the Profile.  Called when the containing Profiles instance is disposed.
        /// </summary>
        internal void Dispose()
        {
            // We do not have any unmanaged objects to free, but mark the list as disposed.
            m_bDisposed = true;
        }

        /// <summary>
        /// Operational Status of a Profile.
        /// </summary>
        internal enum OperationalStatus{SET_NO_CHANGE=0,SET_DISABLED=1,SET_ENABLED=2,GET_DISABLED=0,GET_ENABLED=1};
        #endregion

        #region "public methods and properties"
        /// <summary>
        /// Name of the Profile.
        /// </summary>
        public string Name
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    return m_sName;
                }
            }
        }

        /// <summary>
        /// The ID of the Profile.
        /// </summary>
        public string ProfileID
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    return m_sProfileID;
                }
            }
        }

        /// <summary>
        /// The type of the Profile.
        /// </summary>
        public Int32 ProfileType
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    return m_nProfileType;
                }
            }
        }

        /// <summary>
        /// The Priority of the profile.
        /// </summary>
        public Int32 Priority
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    return m_nPriority;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the Profile is enabled or disabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    return m_bEnabled;
                }
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }

                if (m_clsWlan.AccessType == FusionAccessType.STATISTICS_MODE)
                {
                    throw new Exception(Resources.GetString("NotInStatMode"));
                }

                // The SET_ codes are 1 for disable and 2 for enable. Passing a GET_ value here
                // would send the wrong request.
                OperationalStatus stat = OperationalStatus.SET_DISABLED;
                if(value == true)
                {
                    stat = OperationalStatus.SET_ENABLED;
                }
                
                // Call down into the FusionProviders to set the profile attributes.
                // The Profile ID is required when making this call.
                m_clsWlan.m_clsWLANMarshal.SetProfileAttributes(ref m_clsWlan.m_FusionHandle, this.m_sProfileID, 
                                                                (int)Profiles.SSIDPriority.NO_CHANGE, (int)stat);
                m_bEnabled = value;
            }
        }

        /// <summary>
        /// Gets the Adapter on which this Profile is currently connected
        /// </summary>
        public Adapter CurrentAdapter
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    return m_CurrentAdapter;
                }
            }
        }

        /// <summary>
        /// Connect to the specified Profile.  This will request that Fusion switch to using the
        /// last Adapter that had a link state up while connected to the AP represented by this profile.
        /// Or Fusion will auto-assign a preferred adapter.  On success, 
        /// FusionResults.REQUEST_QUEUED_FOR_SUBMISSION is returned.  This does not mean the connect
        /// was successful, only that it is in the queue and this result was the last state that we were able to determine.
        /// </summary>
        /// <param name="persistant">Is this is a permanent profile change, or just for this session.</param>
        public FusionResults Connect(bool persistant)
        {
            if (m_bDisposed)
            {
                throw new Exception(Resources.GetString("DisposedObjectAccess"));
            }

            if (m_clsWlan.AccessType == FusionAccessType.STATISTICS_MODE)
            {
                throw new Exception(Resources.GetString("NotInStatMode"));
            }

            // Call down into the FusionProviders to connect to this profile.
            return m_clsWlan.m_clsWLANMarshal.ConnectToProfile(ref m_clsWlan.m_FusionHandle, this, persistant);
        }
        
        /// <summary>
        /// Exports the specified profile to store credentials securely.
        /// </summary>
        /// <param name="fileFormat">Format of exported profile(s).</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>Result of operation.</returns>
        public FusionResults Export(FileFormat fileFormat, string filePath, string fileName)
        {
            if (m_bDisposed)
                throw new Exception(Resources.GetString("DisposedObjectAccess"));
            
            if (filePath == null || fileName == null)
                return FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED;
                        
            // Store the profile information into the structure to be passed to native code.
            FINTRF_ExportProfile expProfile = new FINTRF_ExportProfile();
            // SINGLE_PROFILE together with this profile's ID limits the export to this profile
            // only.
            expProfile.SetValues((int)(Profiles.ExportImportOpMode.SINGLE_PROFILE), fileFormat, m_sProfileID, filePath, fileName);
            
            // Call down into the FusionProviders to export the profile.
            return m_clsWlan.m_clsWLANMarshal.DataExportWLANProfiles(ref m_clsWlan.m_FusionHandle, ref expProfile);
        }
        #endregion
        
        #region "Private data members and methods"
        // The WLAN instance that owns this instance.
        private WLAN m_clsWlan;

        // Holds the state of this object.  It is true if the Dispose method has been called.
        private bool m_bDisposed = false;

        // Holds the profile info queried from WLAN.
        private Int32 m_nProfileType;
        private string m_sProfileID;
        private string m_sName;
        private Int32 m_nPriority;
        private bool m_bEnabled;
        private Adapter m_CurrentAdapter;
        #endregion
      
    }
}
