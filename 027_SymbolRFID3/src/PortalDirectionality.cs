using System;
using System.Collections;

namespace Symbol.RFID3
{
	/// <summary>
    /// Class containing portal directionality source information.  Defines all the antenna IDs and directions a source contains.
	/// </summary>
	public class PortalDirectionalitySource
	{

        /// <summary>
        /// Unique identifier of portal directionality source
        /// </summary>
       public ushort SourceID
        {
            get
            {
                return m_sourceID;
            }
            set
            {
                this.m_sourceID = value;
            }
        }
        
        internal ushort m_sourceID;
        
        /// <summary>
        /// List of portal directionality antennas.
        /// </summary>
        public PortalDirectionalityAntenna[] PortalDirectionalityAntennaList
        {
            get
            {
                // Returns a new array copied from the list on every read, so changing an element
                // slot in the returned array does not add or remove antennas; use
                // AddPortalDirectionalityAntenna for that.
                return (PortalDirectionalityAntenna[])this.m_PortalDirectionalityAntennaList.ToArray(typeof(PortalDirectionalityAntenna));
            }
        }
        
        internal ArrayList m_PortalDirectionalityAntennaList;

        
        
        /// <summary>
        /// Creates an instance of a PortalDirectionalitySource object.
        /// </summary>
        public PortalDirectionalitySource()
		{
            // A new source starts with ID 0 and no antennas until the caller sets or adds them.
            this.m_sourceID = 0;
            this.m_PortalDirectionalityAntennaList = new ArrayList();
		}


        /// <summary>
        /// Adds the specified directional antenna into the source.
        /// </summary>
        /// <param name="portalDirectionalityAntenna">An instance of a PortalDirectionalityAntenna object.</param>
        public int AddPortalDirectionalityAntenna(PortalDirectionalityAntenna portalDirectionalityAntenna)
        {
            // Returns the index the antenna was stored at. ArrayList accepts null and duplicates,
            // so neither is rejected here.
            return this.m_PortalDirectionalityAntennaList.Add(portalDirectionalityAntenna);
        }

        /// <summary>
        /// Adds a directional antenna into the source.
        /// </summary>
        /// <param name="antennaID">Unique antenna identifier which will participate in portal-directionality.</param>
        /// <param name="direction">The antenna direction.</param>
        public int AddPortalDirectionalityAntenna(ushort antennaID, PORTAL_ANTENNA_DIRECTION direction)
        {
            PortalDirectionalityAntenna antenna = new PortalDirectionalityAntenna(antennaID, direction);

            // Builds the antenna from the ID and direction and stores it; the return value is its
            // index in the list.
            return this.m_PortalDirectionalityAntennaList.Add(antenna);
        }
	}

    /// <summary>
    /// Class containing parameters for AIM algorithm
    /// </summary>

    public class PortalDirectionalityAIMControlParams
    {
        /// <summary>
        /// The near confidence threshold for the tag which separates the near and 
        /// far antennas. If a tag is observed with confidence greater than the 
        /// NearConfidenceThreshold with a far antenna, then the tag is considered 
        /// to be in far field. If near and far antennas are observing the tag with 
        /// confidence greater than NearConfidenceThreshold then the antenna which observes
        /// the tag with a higher confidence determines the direction of the tag.
        /// </summary>
        public uint ConfidenceThreshold
        {
            get
            {
                return this.m_confidenceThreshold;
            }
            set
            {
                this.m_confidenceThreshold = value;
            }
        }

        internal uint m_confidenceThreshold;
    }

    /// <summary>
    /// Class containing parameters for portal directionality mode control
    /// </summary>

    public class PortalDirectionalityModeControlParams
    {
        /// <summary>
        /// Portal directionality mode control parameter type
        /// </summary>
        public PORTAL_DIRECTIONALITY_MODE_CONTROL_PARAM_TYPE modeControlParamType
        {
            get
            {
                return this.m_modeControlParamType;
            }
            set
            {
                this.m_modeControlParamType = value;
            }
        }
        
        internal PORTAL_DIRECTIONALITY_MODE_CONTROL_PARAM_TYPE m_modeControlParamType;
        
        /// <summary>
        /// Return or set control parameters for AIM portal directionality mode
        /// </summary>
        public PortalDirectionalityAIMControlParams   AIMControlParams;
        
        /// <summary>
        /// Creates an instance of a PortalDirectionalityModeControlParams object.
        /// </summary>
        public PortalDirectionalityModeControlParams()
        {
            // Created here so AIMControlParams is never null on a default-constructed instance and
            // callers can set the threshold directly.
            this.AIMControlParams = new PortalDirectionalityAIMControlParams();
        }
    }

    /// <summary>
    /// Class containing portal directionality parameters.
    /// </summary>
	public class PortalDirectionalityParams
	{

        /// <summary>
        /// Portal directionality mode.
        /// </summary>
        public PORTAL_DIRECTIONALITY_MODE Mode
        {
            get
            {
                return this.m_portalDirectionalityMode;
            }
            set
            {
                this.m_portalDirectionalityMode = value;
            }
        }
        
        internal PORTAL_DIRECTIONALITY_MODE m_portalDirectionalityMode;
        
        /// <summary>
        /// Portal directionality  mode control parameters
        /// </summary>
        public PortalDirectionalityModeControlParams  ModeControlParams;
        
        /// <summary>
        /// List of portal directionality sources
        /// </summary>
        public PortalDirectionalitySource[] Sources
        {
            get
            {
                // Returns a fresh array on each read; replacing entries in it leaves the source
                // list unchanged. AddSource is the only shown way to add a source.
                return (PortalDirectionalitySource[])this.m_PortalDirectionalitySourceList.ToArray(typeof(PortalDirectionalitySource));
            }
        }
        
        internal ArrayList m_PortalDirectionalitySourceList;
        
        
        /// <summary>
        /// Creates an instance of a PortalDirectionalityParams object.
        /// </summary>
        public PortalDirectionalityParams()
        {
            this.m_PortalDirectionalitySourceList = new ArrayList();
            // Defaults to antenna index with RF metrics, paired with AIM control and a confidence
            // threshold of 0 below.
            this.m_portalDirectionalityMode = PORTAL_DIRECTIONALITY_MODE.MODE_ANTENNA_INDEX_WITH_RFMETRICS;
            this.ModeControlParams = new PortalDirectionalityModeControlParams();
            this.ModeControlParams.modeControlParamType = PORTAL_DIRECTIONALITY_MODE_CONTROL_PARAM_TYPE.AIM_CONTROL;
            // A threshold of 0 is the starting value; the caller is expected to set a real
            // threshold before Perform.
            this.ModeControlParams.AIMControlParams.ConfidenceThreshold = 0;
        }

        /// <summary>
        /// Creates an instance of a PortalDirectionalityParams object.
        /// </summary>
        /// <param name="portalDirectionalityMode">Portal directionality mode</param>
        /// <param name="modeControlParams">PortalDirectionalityModeControlParams object</param>
        public PortalDirectionalityParams(PORTAL_DIRECTIONALITY_MODE portalDirectionalityMode, PortalDirectionalityModeControlParams modeControlParams)
        {
            this.m_portalDirectionalityMode = portalDirectionalityMode;
            // The caller's object is stored as given, not copied, so later changes to it still
            // affect these parameters. A null here is kept as null, unlike the default
            // constructor, which always creates one.
            this.ModeControlParams = modeControlParams;
            // This overload only sets the source list; the mode control type and threshold come
            // entirely from modeControlParams.
            this.m_PortalDirectionalitySourceList = new ArrayList();
        }


        /// <summary>
        /// Adds the specified directional antenna sources.
        /// </summary>
        /// <param name="portalDirectionalitySource">An instance of a PortalDirectionalitySource object.</param>
        public int AddSource(PortalDirectionalitySource portalDirectionalitySource)
        {
            // Returns the index of the added source. Null and duplicate sources are stored as
            // given; no check for a repeated SourceID is made.
            return this.m_PortalDirectionalitySourceList.Add(portalDirectionalitySource);
        }
	}


    /// <summary>
    /// PortalDirectionality object.
    /// </summary>
    public class PortalDirectionality
    {     
        /// <summary>
        /// Handle of the connected reader, assigned elsewhere within the assembly. The default
        /// constructor leaves it as IntPtr.Zero, so both calls below pass that until it is set.
        /// </summary>
        internal IntPtr m_hReaderHandle;
         
        /// <summary>
        /// Creates an instance of a PortalDirectionality object.
        /// </summary>
        public PortalDirectionality()
        {
        }

        /// <summary>
        /// Calculates the direction of observed tag displaying an indicator (LED/Beeper) accordingly.
        /// </summary>
        /// <param name="portalDirectionalityParams">Portal directionality parameters.</param>
        /// <param name="triggerInfo">Specifies the conditions that cause portal directionality to end.</param>
        public void Perform(PortalDirectionalityParams portalDirectionalityParams, 
            TriggerInfo triggerInfo)
          
        {
            
            // The whole parameter set, including sources and mode control, goes to the reader in a
            // single call.
            RFIDResults result = CAPIAccess.PerformPortalDirectionality(m_hReaderHandle, portalDirectionalityParams, 
                                        triggerInfo);

            // Any result other than success is turned into an exception, so a normal return means
            // the reader accepted the request.
            if (result != RFIDResults.RFID_API_SUCCESS)
            {
                // The operation name is passed so the raised error names which reader call failed.
                ProcessErrorCode.ThrowException(m_hReaderHandle, "PerformPortalDirectionality", result, 
                     true);
            }
        }

        /// <summary>
        /// Stops an ongoing directionality operation.
        /// </summary>
        public void Stop()
        {
            RFIDResults results = CAPIAccess.StopPortalDirectionality(m_hReaderHandle);

            // As with Perform, any failed result raises an exception instead of returning
            // silently.
            if (results != RFIDResults.RFID_API_SUCCESS)
            {
                ProcessErrorCode.ThrowException(m_hReaderHandle, "StopPortalDirectionality", results,
                     true);
            }
        }

    }


}
