using System;
using System.Collections;
using Microsoft.WindowsCE.Forms;
using Symbol.Exceptions;
using Symbol.ResourceCoordination;

namespace Symbol.Fusion.WLAN
{
    /// <summary>
    /// Summary description for Profiles
    /// </summary>
    public class Profiles
    {
        #region constructor
        /// <summary>
        /// Used by the WLAN constructor to create a Profiles instance.
        /// </summary>
        internal Profiles(WLAN wLan)
        {
            // The disposed flag is cleared before Refresh runs, because Refresh throws if the
            // object is already marked disposed.
            m_bDisposed = false;
            m_clsWlan = wLan;
            try
            {
                // The first load happens here, so a newly built Profiles already holds whatever
                // profiles the native list reports.
                Refresh();
            }
            catch (OperationFailureException)
            {
                // If the Fusion Profile list is corrupt, a exception will be thrown.  This
                // exception should not prohibit the creation of the WLAN component.
            }
        }
        #endregion

        #region "internal methods and defines"
        /// <summary>
        /// Dispose the profiles list.  Called when the WLAN instance is disposed.
        /// </summary>
        internal void Dispose()
        {
            // We do not have any unmanaged objects to free, but mark the list as disposed.
            for(int i=0; i<m_Profiles.Count; i++)
            {
                ((Profile)m_Profiles[i]).Dispose();
            }
            // After this, every public member throws, and so does Refresh, so a disposed list
            // can't be repopulated.
            m_bDisposed = true;
        }
        #endregion

        #region "public methods and properties"
        /// <summary>
        /// This method updates the information in a profile instance with the
        /// most recent information in the Fusion DB.
        /// Dispose must not have been called before this method is called.
        /// </summary>
        public void Refresh()
        {
            if (m_bDisposed)
            {
                // Each public member checks this flag first, so calls made after Dispose fail
                // before any native call is made.
                throw new Exception(Resources.GetString("DisposedObjectAccess"));
            }

            // Since the profile may have been dynamically deleted or created, we need to update
            // the profile list information.
            for (int i = 0; i < m_Profiles.Count; i++)
            {
                ((Profile)m_Profiles[i]).Dispose();
            }

            // Clear our profile list.
            m_Profiles.Clear();

            // Add the new profiles to our list.
            AccessWLANProfileList profilesData = new AccessWLANProfileList();

            // Call down into the FusionProviders to get the list of profiles data.
            m_clsWlan.m_clsWLANMarshal.GetWLANProfiles(ref m_clsWlan.m_FusionHandle, profilesData);

            // Save off the list of profiles.
            int cnt = (int)profilesData.numProfiles;
            // numProfiles is the native count and is trusted as the number of valid entries in
            // WLANProfile, with no check against the array length.
            for (int i = 0; i < cnt; i++)
            {
                // Each Profile looks up its adapter through wLan.Adapters, so the Adapters list
                // must exist before Refresh runs, or the lookup throws.
                m_Profiles.Add(new Profile(m_clsWlan, profilesData.WLANProfile[i]));
            }
        }

        /// <summary>
        /// Returns the profile count.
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
                    return m_Profiles.Count;
                }
            }
        }

        /// <summary>
        /// Return the profile with the specified index in the profile list.
        /// </summary>
        /// <param name="index">Index of profile to retrieve.</param>
        /// <returns>Profile located at specified index.</returns>
        public Profile this[Int32 index]
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    return (Profile)m_Profiles[index];
                }
            }
        }

        /// <summary>
        /// Return the profile with the specified ID in the list.
        /// </summary>
        /// <param name="profileID">ID of profile to retrieve</param>
        /// <returns>Profile with specified ID.</returns>
        public Profile this[string profileID]
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception(Resources.GetString("DisposedObjectAccess"));
                }
                else
                {
                    for (int i = 0; i < m_Profiles.Count; i++)
                    {
                        // The comparison is an exact, case-sensitive string match, and the first
                        // profile that matches is returned.
                        if (((Profile)m_Profiles[i]).ProfileID == profileID)
                        {
                            return (Profile)m_Profiles[i];
                        }
                    }
                    // A null return means the ID isn't in the list from the last Refresh; it does
                    // not mean the lookup failed.
                    return null;
                }
            }
        }

        /// <summary>
        /// Create a new ad-hoc profile for the parameters.
        /// </summary>
        /// <param name="adhocProfileData">Profile infomation used to create new profile.</param>
        /// <returns>Newly creates profile.</returns>
        public Profile CreateAdhocProfile(AdhocProfileData adhocProfileData)
        {
            if (m_bDisposed)
            {
                throw new Exception(Resources.GetString("DisposedObjectAccess"));
            }

            // In statistics mode changes are refused, and that refusal comes before the null
            // check, so a null argument still throws in this mode.
            if (m_clsWlan.AccessType == FusionAccessType.STATISTICS_MODE)
            {
                throw new Exception(Resources.GetString("NotInStatMode"));
            }

            if (adhocProfileData == null)
            {
                // Null data gives a null result with no native call. Callers can't tell this apart
                // from a profile that was created but not found again.
                return null;
            }

            // Call down into the FusionProviders to create the ad-hoc profile.  This will
            // create the ad-hoc profile on all adapters.
            string profileId = m_clsWlan.m_clsWLANMarshal.CreateAdhocProfile(ref m_clsWlan.m_FusionHandle, adhocProfileData);
            // Refresh disposes every Profile object held before, so references taken earlier throw
            // on their next access.
            Refresh();
            // The new profile is found again by the ID the native layer returned. If that ID isn't
            // in the refreshed list, the result is null.
            return this[profileId];
        }

        /// <summary>
        /// Create a new infrastructure profile for the parameters.
        /// </summary>
        /// <param name="infrastructureProfileData">Profile infomation used to create new profile.</param>
        /// <returns>Newly creates profile.</returns>
        public Profile CreateInfrastructureProfile(InfrastructureProfileData infrastructureProfileData)
        {
            if (m_bDisposed)
            {
                throw new Exception(Resources.GetString("DisposedObjectAccess"));
            }

            if (m_clsWlan.AccessType == FusionAccessType.STATISTICS_MODE)
            {
                throw new Exception(Resources.GetString("NotInStatMode"));
            }

            if (infrastructureProfileData == null)
            {
                return null;
            }

            // Call down into the FusionProviders to create the infrastructure profile.  This will
            // create the infrastructure profile on all adapters.
            string profileId = m_clsWlan.m_clsWLANMarshal.CreateInfrastructureProfile(ref m_clsWlan.m_FusionHandle, infrastructureProfileData);
            // As with ad-hoc creation, every earlier Profile reference is disposed here, and the
            // new one is found by its ID.
            Refresh();
            return this[profileId];
        }

        /// <summary>
        /// Delete the profile represented by the param from the system.
        /// </summary>
        /// <param name="profile">Profile to delete from the system.</param>
        /// <returns>Result of operation.</returns>
        public FusionResults DeleteProfile(Profile profile)
        {
            if (m_bDisposed)
            {
                throw new Exception(Resources.GetString("DisposedObjectAccess"));
            }

            // Here the null check comes before the statistics-mode check, so a null profile
            // returns an error code even in statistics mode, unlike the Create methods.
            if (profile == null)
            {
                return FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED;
            }

            if (m_clsWlan.AccessType == FusionAccessType.STATISTICS_MODE)
            {
                throw new Exception(Resources.GetString("NotInStatMode"));
            }

            // Call down into the FusionProviders to remove the specified profile.
            FusionResults result = m_clsWlan.m_clsWLANMarshal.DeleteProfile(ref m_clsWlan.m_FusionHandle, profile);
            // The list is reloaded only on success. On failure the cached list and its Profile
            // objects remain valid.
            if (result == FusionResults.SUCCESS)
            {
                Refresh();
            }

            return result;
        }

        /// <summary>
        /// Delete all profiles from the system.
        /// </summary>
        /// <returns>Result of operation.</returns>
        public FusionResults DeleteAll()
        {
            if (m_bDisposed)
            {
                throw new Exception(Resources.GetString("DisposedObjectAccess"));
            }

            if (m_clsWlan.AccessType == FusionAccessType.STATISTICS_MODE)
            {
                throw new Exception(Resources.GetString("NotInStatMode"));
            }

            // Call down into the FusionProviders to remove all profiles.
            FusionResults result = m_clsWlan.m_clsWLANMarshal.DeleteAll(ref m_clsWlan.m_FusionHandle);
            // The list is reloaded whatever the result, because some profiles may have been
            // removed even if the call failed.
            Refresh();

            return result;
        }

        /// <summary>
        /// This API can be used to set the priority or enable/disable the profile.
        /// </summary>
        /// <param name="profile">The profile to set the priority on.</param>
        /// <param name="priorityChange">The priority type to set to the profile.</param>
        /// <returns>Result of operation.</returns>
        public FusionResults SetPriority(Profile profile, SSIDPriority priorityChange)
        {
            if (m_bDisposed)
            {
                throw new Exception(Resources.GetString("DisposedObjectAccess"));
            }

            if (m_clsWlan.AccessType == FusionAccessType.STATISTICS_MODE)
            {
                throw new Exception(Resources.GetString("NotInStatMode"));
            }

            FusionResults result = FusionResults.UNKNOWN_ERROR;
            // Call down into the FusionProviders to set the profile attributes.
            try
            {
                // The profile's enabled state is passed as SET_NO_CHANGE, so only its priority
                // moves. A null profile throws NullReferenceException here, and this catch does
                // not handle it.
                result = m_clsWlan.m_clsWLANMarshal.SetProfileAttributes(ref m_clsWlan.m_FusionHandle, profile.ProfileID, (int)priorityChange, (int)Profile.OperationalStatus.SET_NO_CHANGE);
                if (result == FusionResults.SUCCESS)
                {
                    Refresh();
                }
            }
            catch(OperationFailureException ofe)
            {
                // A native failure is turned into a result code instead of being passed on. Other
                // exception types still propagate.
                result = (FusionResults)ofe.Result;
            }
            return result;
        }

        /// <summary>
        /// Exports the specified profiles to store credentials securely.
        /// </summary>
        /// <param name="fileFormat">Format of exported profile(s).</param>
        /// <param name="expImpMode">Specifies single or multiple profile(s) to be exported.</param>        
        /// <param name="filePath">The file path.</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>Result of operation.</returns>
        public FusionResults ExportAll(FileFormat fileFormat, ExportImportOpMode expImpMode, string filePath, string fileName)
        {
            // Unlike Import, export is allowed in statistics mode, and null paths are passed on
            // unchecked.
            if (m_bDisposed)
                         throw new Exception(Resources.GetString("DisposedObjectAccess"));

            // Populate the structure that contains the profile information to be exported.
            FINTRF_ExportProfile expProfile = new FINTRF_ExportProfile();
            // An empty profile ID is passed, so the profile selection comes from expImpMode, not
            // from a single ID.
            expProfile.SetValues((int)expImpMode, fileFormat, "", filePath, fileName); 
            
            // Call down into the FusionProviders to export the profiles.
            return m_clsWlan.m_clsWLANMarshal.DataExportWLANProfiles(ref m_clsWlan.m_FusionHandle, ref expProfile);
        }

        /// <summary>
        /// Imports the specified profiles that store credentials securely.
        /// </summary>
        /// <param name="fileFormat">Format of exported profile(s).</param>
        /// <param name="expImpMode">Specifies single file or from multiple files for an import operation.</param>        
        /// <param name="filePath">The file path.</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>Result of operation.</returns>
        public FusionResults Import(FileFormat fileFormat, ExportImportOpMode expImpMode, string filePath, string fileName)
        {
            if (m_bDisposed)
                throw new Exception(Resources.GetString("DisposedObjectAccess"));

            if (m_clsWlan.AccessType == FusionAccessType.STATISTICS_MODE)
                throw new Exception(Resources.GetString("NotInStatMode"));

            // Nulls are refused, but empty strings are passed on to the native layer.
            if (filePath == null || fileName == null)
                return FusionResults.ERROR_NULL_ARGUMENT_NOT_ALLOWED;

            // Store the profile information into the structure to be passed to native code.
            FINTRF_ImportProfile impProfile = new FINTRF_ImportProfile();
            impProfile.SetValues((int)expImpMode, fileFormat, filePath, fileName);                                        

            // Call down into the FusionProviders to import the profiles.
            return m_clsWlan.m_clsWLANMarshal.DataImportWLANProfiles(ref m_clsWlan.m_FusionHandle, ref impProfile);
        }
        #endregion
        
        #region "Private data members and methods"
        // The WLAN instance that owns this instance.
        private WLAN m_clsWlan;
        // Holds the state of this object.  It is true if the Dispose method has been called.
        private bool m_bDisposed = false;

        // Priority of a Profile
        public enum SSIDPriority{NO_CHANGE=0,HIGHEST=1,LOWEST=2,MOVEUP=3,MOVEDOWN=4};

        // Operation of exporting a profile.
        public enum ExportImportOpMode {SINGLE_PROFILE, MULTIPLE_PROFILE, MULTIPLE_PROFILE_CMRULES};

        // This internal list stores the Profile objects created from the profile info retrieved from WLAN.
        private ArrayList m_Profiles = new ArrayList();
        #endregion              
    }
}
