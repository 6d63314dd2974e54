using System;
using System.Runtime.InteropServices;
using System.Collections;
using Symbol.Generic;
using Symbol.Exceptions;
using Symbol.Marshaller;

namespace Symbol.Barcode
{
	//////////////////////////////////////////////////////////////////////
	//
	//      LaserSpecific class
	//		Class represents laser scanner 
	//		This class used to set/get
	//		laser settings
	//
	//////////////////////////////////////////////////////////////////////
	public class LASER_SPECIFIC
	{
		private AIM_TYPE        m_AimType;
		private int             m_nAimDuration;
		private AIM_MODE        m_AimMode;
		private BEAM_WIDTH		m_BeamWidth;
		private RASTER_MODE     m_RasterMode;
		private	int				m_nBeamTimer;
		private bool			m_bControlScanLed;
		private bool			m_bScanLedLogicLevel;
		private bool			m_bKlasseEinsEnable;
		private bool			m_bBidirRedundancy;
		private	LINEAR_SECURITY_LEVEL m_LinearSecurityLevel;
		private int				m_nPointerTimer;
		private int				m_nRasterHeight;
		private int				m_nDBPMode;
		private int				m_nSameSymbolTimeout;
		private int				m_nDifferentSymbolTimeout;
		/// <summary>
		/// Each setter raises this flag only when a value actually changes, except for the
		/// beam-width setter and the picklist setters. The flag is never cleared within this class.
		/// </summary>
		internal bool			m_bModified;
		internal ADAPTIVESCANNING m_AdaptiveScanning;

        public LASER_SPECIFIC()
        {
            m_bModified = false;
        }

		//
        //    Property to get/set laser aim type
        //
        public AIM_TYPE AimType 
		{
			get { return m_AimType;	}
			set
			{
				if(value != m_AimType)
				{
					m_AimType		= value;
					m_bModified		= true;
				}
			}
        }
        
		//
        //    Property to get/set aim on duration
        //
        public int AimDuration 
		{
			get { return m_nAimDuration; }
			set
			{
				if(value != m_nAimDuration)
				{
					m_nAimDuration	= value;
					m_bModified		= true;
				}
			}
        }
        
		//
        //    Property to get/set the device when it
        //    should turn laser aim on when decoding
        //    
        public AIM_MODE AimMode 
		{
			get { return m_AimMode; }
			set
			{
				if(value != m_AimMode)
				{
					m_AimMode		= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to get/set beam width. Wide
        //    turn on the narrow beam if the scanner
        //    is performing horizontal scanning
        //
        public bool NarrowBeam 
		{
			get 
			{
				if ( m_BeamWidth == BEAM_WIDTH.NARROW )
				{
					return true;
				}
				return false;
			}
			set
			{
				// The bool is converted with true as 1 and false as 0, so this relies on NARROW
				// having the value 1. Unlike the other setters, this one marks the object as
				// modified even when the value is unchanged.
				m_BeamWidth   = (BEAM_WIDTH)System.Convert.ToInt32(value);
				m_bModified		= true;
			}
		}

		//
        //    Property to get/set type of raster
        //    mode 
		//
        public RASTER_MODE RasterMode 
		{
			get { return m_RasterMode; }
			set
			{
				if(value != m_RasterMode)
				{
					m_RasterMode	= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to get/set beam on time
        //    duration
        //
        public int BeamTimer 
		{
			get { return m_nBeamTimer; }
			set
			{
				if(value != m_nBeamTimer)
				{
					m_nBeamTimer	= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to determine if object
        //	  should control scanner led
		//
        public bool ControlScanLed 
		{
			get { return m_bControlScanLed; }
			set
			{
				if(value != m_bControlScanLed)
				{
					m_bControlScanLed	= value;
					m_bModified			= true;
				}
			}
        }

		//
		//    Property to determine state of the scan led
		//    
		//		High \ Low
		//
		public bool ScanLedLogicLevel 
		{
			get { return m_bScanLedLogicLevel; }
			set
			{
				if(value != m_bScanLedLogicLevel)
				{
					m_bScanLedLogicLevel	= value;
					m_bModified				= true;
				}
			}
		}
		
		//
        //    Property to get/set the enable status of
        //    class disable flag
        //    
        public bool KlasseEinsEnable 
		{
			get { return m_bKlasseEinsEnable; }
			set
			{
				if(value != m_bKlasseEinsEnable)
				{
					m_bKlasseEinsEnable	= value;
					m_bModified			= true;
				}
			}
        }

		//
        //    Property to get/set bidirectional
		//    redundancy
        //    
        public bool BidirRedundancy 
		{
			get { return m_bBidirRedundancy; }
			set
			{
				if(value != m_bBidirRedundancy)
				{
					m_bBidirRedundancy	= value;
					m_bModified			= true;
				}
			}
        }

		//
        //    Property to get/set security level for
		//    linear code types
        //    
        public LINEAR_SECURITY_LEVEL LinearSecurityLevel 
		{
			get { return m_LinearSecurityLevel; }
			set
			{
				if(value != m_LinearSecurityLevel)
				{
					m_LinearSecurityLevel	= value;
					m_bModified				= true;
				}
			}
        }

		//
        //    Property to get/set 
		//	  the timeout for which a pointer
		//	  is on.
        //    
        public int PointerTimer 
		{
			get { return m_nPointerTimer; }
			set
			{
				if(value != m_nPointerTimer)
				{
					m_nPointerTimer	= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to get/set 
		//	  the height of the raster
        //    
        public int RasterHeight 
		{
			get { return m_nRasterHeight; }
			set
			{
				if(value != m_nRasterHeight)
				{
					m_nRasterHeight	= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to get/set 
		//	  the dbp level on this device
        //    
        public DBP_MODE DBPMode 
		{
			get	{ return (DBP_MODE)m_nDBPMode; }
			set
			{
				// The mode is stored as an int and compared as an int, so any value cast to
				// DBP_MODE is accepted.
				if((int)value != m_nDBPMode)
				{
					m_nDBPMode = (int)value;
					m_bModified = true;
				}
			}
        }

		//
        //    Property to get/set 
		//	  the same symbol timeout. This allows the
		//    user to set the dulpication timeout value if
		//    the current symbol is the same as the last
		//    very useful when user is using power trigger
        //    
		public int SameSymbolTimeout 
		{
			get { return m_nSameSymbolTimeout; }
			set
			{
				if(value != m_nSameSymbolTimeout)
				{
					// The check runs only when the value differs, so setting the current value
					// never throws. A negative value throws before anything is stored, leaving the
					// old value and the flag unchanged.
					if(value<0)
					{
						throw new InvalidUsageException(
							"Negative values are not allowed...");
					}
					m_nSameSymbolTimeout= value;
					m_bModified			= true;
				}
			}
		}

		//
        //    Property to get/set 
		//	  the different symbol timeout. This allows the
		//    user to set the dulpication timeout value if
		//    the current symbol is different to the last
		//    very useful when user is using power trigger
        //    
		public int DifferentSymbolTimeout 
		{
			get { return m_nDifferentSymbolTimeout; }
			set
			{
				if(value != m_nDifferentSymbolTimeout)
				{
					// As with the same-symbol timeout, a negative value is rejected before any
					// field or the modified flag is touched.
					if(value<0)
					{
						throw new InvalidUsageException(
							"Negative values are not allowed...");
					}
					m_nDifferentSymbolTimeout= value;
					m_bModified			= true;
				}
			}
		}

		//
        //    Property to get/set beam width
        //
        public BEAM_WIDTH BeamWidth 
		{
			get { return m_BeamWidth; }
			set
			{
				if(value != m_BeamWidth)
				{
					m_BeamWidth		= value;
					m_bModified		= true;
				}
			}
        }
		
		//
        //    Property to get/set adaptive scanning
        //
        public ADAPTIVESCANNING AdaptiveScanning 
		{
			get { return m_AdaptiveScanning; }
			set
			{
				if(value != m_AdaptiveScanning)
				{
					m_AdaptiveScanning = value;
					m_bModified		= true;
				}
			}
        }
    }


	//////////////////////////////////////////////////////////////////////
	//
	//      ContactSpecific class
	//		Class represents contact scanner 
	//		This class used to set/get
	//		contact scanner settings/specifics
	//
	//////////////////////////////////////////////////////////////////////
	public class CONTACT_SPECIFIC
	{
		private int		m_nQuietZoneRatio;
		private int		m_nInitialScanTime;
		private int		m_nPulseDelay;
		internal bool	m_bModified;

        public CONTACT_SPECIFIC()
        {
            m_bModified = false;
        }

		//
        //    Property to get/set quiet zone ratio
		//
		public int QuietZoneRatio
		{
			get { return m_nQuietZoneRatio;	}
			set
			{
				if(value != m_nQuietZoneRatio)
				{
					m_nQuietZoneRatio	= value;
					m_bModified			= true;
				}
			}
		}

		//
        //    Property to get/set initial scan time
		//
		public int InitialScanTime
		{
			get { return m_nInitialScanTime;	}
			set
			{
				if(value != m_nInitialScanTime)
				{
					m_nInitialScanTime	= value;
					m_bModified			= true;
				}
			}
		}

		//
        //    Property to get/set pulse delay
		//
		public int PulseDelay
		{
			get { return m_nPulseDelay;	}
			set
			{
				if(value != m_nPulseDelay)
				{
					m_nPulseDelay	= value;
					m_bModified		= true;
				}
			}
		}
		
	}

	//////////////////////////////////////////////////////////////////////
	//
	//      ImagerSpecific class
	//		Class represents Imager scanner 
	//		This class used to set/get
	//		Imager settings/specifics
	//
	//////////////////////////////////////////////////////////////////////
	public class IMAGER_SPECIFIC
	{
		private AIM_TYPE			m_AimType;
		private int					m_nAimDuration;
		private AIM_MODE			m_AimMode;
		private int					m_nBeamTimer;
		private int					m_nPointerTimer;
		private int					m_nImageCaptureTimeout;
		private int					m_nImageCompressionTimeout;
		private LINEAR_SECURITY_LEVEL m_LinearSecurityLevel;
		private FOCUS_MODE			m_FocusMode;
		private FOCUS_POSITION		m_FocusPosition;
		private bool				m_bPoorQuality1DMode;
		private bool				m_bPicklistMode;
		internal bool				m_bPicklistModeModified;
		private PICKLIST_MODE		m_nPicklistModeEx;
		internal bool				m_bPicklistModeExModified;
		private DPM_MODE			m_DPMMode;
		private ILLUMINATION_MODE	m_IlluminationMode;
		private Rectangle			m_VFPosition;
		private VIEWFINDER_MODE		m_nVFMode;
		private VIEWFINDER_FEEDBACK	m_nVFFeedback;
		private int					m_nVFFeedbackTime;
		private INVERSE1D_MODE		m_nInverse1DMode;
		private int					m_nSameSymbolTimeout;
		private int					m_nDifferentSymbolTimeout;
		private LCD_MODE			m_LCDMode;
		internal bool				m_bModified;

        public IMAGER_SPECIFIC()
        {
            m_bPicklistModeModified		= false;
            m_bPicklistModeExModified	= false;
            // A new rectangle is created with all four edges at 0, so the viewfinder position is
            // never null at first.
            m_VFPosition				= new Rectangle();
            m_bModified					= false;
        }

		//
        //    Property to get/set aim type
        //
        public AIM_TYPE AimType 
		{
			get { return m_AimType;	}
			set
			{
				if(value != m_AimType)
				{
					m_AimType		= value;
					m_bModified		= true;
				}
			}
        }
        
		//
        //    Property to get/set aim on duration
        //
        public int AimDuration 
		{
			get { return m_nAimDuration; }
			set
			{
				if(value != m_nAimDuration)
				{
					m_nAimDuration	= value;
					m_bModified		= true;
				}
			}
        }
        
		//
        //    Property to get/set the device when it
        //    should turn aim on when decoding
        //    
        public AIM_MODE AimMode 
		{
			get { return m_AimMode; }
			set
			{
				if(value != m_AimMode)
				{
					m_AimMode		= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to get/set beam on time
        //    duration
        //
        public int BeamTimer 
		{
			get { return m_nBeamTimer; }
			set
			{
				if(value != m_nBeamTimer)
				{
					m_nBeamTimer	= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to get/set the timeout
		//	  for which the pointer mode should be
		//    on
		//    
        public int PointerTimer 
		{
			get { return m_nPointerTimer; }
			set
			{
				if(value != m_nPointerTimer)
				{
					m_nPointerTimer	= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to get/set the time allowed
		//	  to capture an image
        //    
        public int ImageCaptureTimeout 
		{
			get { return m_nImageCaptureTimeout; }
			set
			{
				if(value != m_nImageCaptureTimeout)
				{
					m_nImageCaptureTimeout	= value;
					m_bModified				= true;
				}
			}
        }

		//
        //    Property to get/set 
		//	  the maximum allowed time 
		//	  to compress an image after capture
		//    
        public int ImageCompressionTimeout 
		{
			get { return m_nImageCompressionTimeout; }
			set
			{
				if(value != m_nImageCompressionTimeout)
				{
					m_nImageCompressionTimeout	= value;
					m_bModified					= true;
				}
			}
        }

		//
        //    Property to get/set 
		//	  the security level for linear
		//	  code types
		//    
        public LINEAR_SECURITY_LEVEL LinearSecurityLevel 
		{
			get { return m_LinearSecurityLevel; }
			set
			{
				if(value != m_LinearSecurityLevel)
				{
					m_LinearSecurityLevel	= value;
					m_bModified				= true;
				}
			}
        }

		//
        //    Property to get/set
		//	  the focus mode
		//    
        public FOCUS_MODE FocusMode 
		{
			get { return m_FocusMode; }
			set
			{
				if(value != m_FocusMode)
				{
					m_FocusMode	= value;
					m_bModified	= true;
				}
			}
        }

		//
        //    Property to get/set
		//	  the focus position
		//    
        public FOCUS_POSITION FocusPosition 
		{
			get { return m_FocusPosition; }
			set
			{
				if(value != m_FocusPosition)
				{
					m_FocusPosition	= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to get/set
		//	  poor quality 1d mode
        //
        public bool PoorQuality1DMode 
		{
			get { return m_bPoorQuality1DMode; }
			set
			{
				if(value != m_bPoorQuality1DMode)
				{
					m_bPoorQuality1DMode	= value;
					m_bModified				= true;
				}
			}
        }

		//
        //    Property to get/set
		//	  picklist mode
		//    
        public bool PicklistMode 
		{
			get { return m_bPicklistMode; }
			set
			{
				// This setter always sets the modified flags, even when the value is the same. A
				// separate flag records a change to this one setting.
				m_bPicklistMode			= value;
				m_bPicklistModeModified	= true;
				m_bModified				= true;
			}
        }

		//
        //    Property to get/set
		//	  picklist mode
		//    
        public PICKLIST_MODE PicklistModeEx 
		{
			get { return m_nPicklistModeEx; }
			set
			{	
				// This setter also always sets both its own modified flag and the general flag,
				// regardless of the previous value.
				m_nPicklistModeEx			= value;
				m_bPicklistModeExModified	= true;
				m_bModified					= true;
			}
        }
        
		//
        //    Property to get/set
		//	  DPM mode
		//    
        public DPM_MODE DPMMode 
		{
			get { return m_DPMMode; }
			set
			{
				if(value != m_DPMMode)
				{
					m_DPMMode	= value;
					m_bModified	= true;
				}
			}
        }
        
		//
        //    Property to get/set
		//	  illumination mode
		//
        public ILLUMINATION_MODE IlluminationMode 
		{
			get { return m_IlluminationMode; }
			set
			{
				if(value != m_IlluminationMode)
				{
					m_IlluminationMode	= value;
					m_bModified			= true;
				}
			}
        }
        
		//
        //    Property to get/set
		//	  viewfinder position
		//
        public Rectangle VFPosition 
		{
			get { return m_VFPosition; }
			set
			{
				// Rectangle is a class with no equality override, so this compares references.
				// Assigning a different instance with the same coordinates still counts as a
				// change, and editing the fields of the returned instance is not tracked.
				if(value != m_VFPosition)
				{
					m_VFPosition	= value;
					m_bModified		= true;
				}
			}
        }

		//
        //    Property to get/set
		//	  the viewfinder mode
		//
        public VIEWFINDER_MODE VFMode 
		{
			get { return m_nVFMode; }
			set
			{
				if(value != m_nVFMode)
				{
					m_nVFMode	= value;
					m_bModified	= true;
				}
			}
        }

		//
        //    Property to get/set
		//	  the viewfinder feedback mechanism
		//
        public VIEWFINDER_FEEDBACK VFFeedback 
		{
			get { return m_nVFFeedback; }
			set
			{
				if(value != m_nVFFeedback)
				{
					m_nVFFeedback	= value;
					m_bModified		= true;
				}
			}
        }
        
		//
        //    Property to get/set
		//	  the time for which feedback is provided
		//
        public int VFFeedbackTime 
		{
			get { return m_nVFFeedbackTime; }
			set
			{
				if(value != m_nVFFeedbackTime)
				{
					m_nVFFeedbackTime	= value;
					m_bModified			= true;
				}
			}
        }
        
		//
        //    Property to get/set
		//	  the inverse 1D mode
		//
        public INVERSE1D_MODE Inverse1DMode 
		{
			get { return m_nInverse1DMode; }
			set
			{
				if(value != m_nInverse1DMode)
				{
					m_nInverse1DMode	= value;
					m_bModified			= true;
				}
			}
        }
		
		//
        //    Property to get/set 
		//	  the same symbol timeout. This allows the
		//    user to set the dulpication timeout value if
		//    the current symbol is the same as the last
		//    very useful when user is using power trigger
        //    
		public int SameSymbolTimeout 
		{
			get { return m_nSameSymbolTimeout; }
			set
			{
				if(value != m_nSameSymbolTimeout)
				{
					// A negative value throws only when it differs from the stored one, and
					// nothing is stored when it throws.
					if(value<0)
					{
						throw new InvalidUsageException(
							"Negative values are not allowed...");
					}
					m_nSameSymbolTimeout= value;
					m_bModified			= true;
				}
			}
		}

		//
        //    Property to get/set 
		//	  the different symbol timeout. This allows the
		//    user to set the dulpication timeout value if
		//    the current symbol is different to the last
		//    very useful when user is using power trigger
        //    
		public int DifferentSymbolTimeout 
		{
			get { return m_nDifferentSymbolTimeout; }
			set
			{
				if(value != m_nDifferentSymbolTimeout)
				{
					// The rejection happens before the store, so a failed set leaves the previous
					// timeout and the modified flag as they were.
					if(value<0)
					{
						throw new InvalidUsageException(
							"Negative values are not allowed...");
					}
					m_nDifferentSymbolTimeout= value;
					m_bModified			= true;
				}
			}
		}
		
		//
        //    Property to get/set VGA LCD Mode
        //
        public LCD_MODE LCDMode 
		{
			get { return m_LCDMode; }
			set
			{
				if(value != m_LCDMode)
				{
					m_LCDMode		= value;
					m_bModified		= true;
				}
			}
        }
    }
	public class Rectangle
	{
		public int	Left;
		public int	Top;
		public int	Right;
		public int	Bottom;

		public Rectangle()
		{
			Left	= 0;
			Top		= 0;
			Right	= 0;
			Bottom	= 0;
		}
	}

	//////////////////////////////////////////////////////////////////////
	//
	//      Device class
	//		Device class used in module to make
	//		discover and access specific barcode 
	//		scanner
	//
	//////////////////////////////////////////////////////////////////////
	public class Device:Symbol.Generic.Device
	{
		private static Device[]	m_AvailableDevices;
		private DeviceType		m_DeviceType;
		private uint			m_nDeviceModel;

		//
		//  Default Constructor
		//
		public Device() 
			: base("SCN1:", "Default Reader") 
		{
		}
	
		//
		//  Constructor initializing object with explicit device
		//
		public Device(string sDeviceName)
			: base(sDeviceName, "Explicit Reader")
		{
		}

		//
		//  Constructor initializing object with friendly name
		//
		public Device(string sDeviceName, string sFriendlyName) 
			: base(sDeviceName, sFriendlyName)
		{
		}

		//
		//  Constructor initializing object with selected reader information
		//
		internal Device(string sDeviceName, string sFriendlyName, uint nDeviceType, uint nDeviceModel) 
			: base(sDeviceName, sFriendlyName)
		{
			m_DeviceType						= new DeviceType(nDeviceType);
			m_nDeviceModel						= nDeviceModel;
		}

		//
		//  Title property
		//
		public static string Title
		{
			get{ return "Barcode"; }
		}

		//
		//  Available Devices property
		//
		public static Symbol.Barcode.Device[] AvailableDevices
		{
			get
			{
				// The result is cached in a static field after the first non-null build, so
				// readers attached or removed later are not seen.
				if(m_AvailableDevices==null)
				{
					//
					//  Initialize enumerator structure
					//
					SCAN_FINDINFO structFind		= new SCAN_FINDINFO();

					structFind.StructInfo.Allocated	= Marshal.SizeOf(typeof(SCAN_FINDINFO));
					// Used is set to two uints, and Allocated is set to the full struct size.
					// These tell the native side how much of the struct is initialised and how
					// much room it may fill.
					structFind.StructInfo.Used		= 2*sizeof(uint);
					Results rResult;

					//
					//  Declare variables
					//
					IntPtr hFind				= new IntPtr();
					ArrayList AllDevices		= new ArrayList();

					//
					//  Read simulation setting
					//
					Win32.SimulationFlagType flag = Win32.GetSimulationFlag(
						"\\SOFTWARE\\Symbol\\Barcode\\Settings");
					
					//
					//  Treat runtime simulation as registry simulation
					//
					if (flag == Win32.SimulationFlagType.SIMULATION_ON_REGISTRY_DURING_RUNTIME)
					{
						// After this mapping, SIMULATION_ON_REGISTRY and SIMULATION_ON lead to
						// different results. The first adds a simulated device only when no real
						// reader is found. The second appends one after real readers, and only
						// when at least one was found.
						flag = Win32.SimulationFlagType.SIMULATION_ON_REGISTRY;
					}

					//
					//	Find first reader
					//
						
					try
					{
						rResult						= PInvokes.FindFirst(ref structFind, ref hFind); 
					}
					catch
					{
						// Any exception from the native call, for example a missing driver
						// library, is treated like a failed search, so the property falls through
						// to the simulation check instead of throwing.
						rResult						= Results.DEVICE_DRIVER_NOT_FOUND;
					}

					//
					//  If nothing found
					//
					if ((rResult != Results.SUCCESS))
					{
						//
						//  Show simulated barcode reader device
						//
						if (flag == Win32.SimulationFlagType.SIMULATION_ON_REGISTRY)
						{
							// If no reader was found and registry simulation is not on,
							// m_AvailableDevices stays null and null is returned. Because the
							// cache is still null, the next read of the property runs the whole
							// search again.
							m_AvailableDevices		= new Symbol.Barcode.Device[1];
							m_AvailableDevices[0]	= new Symbol.Barcode.Device(SIMULATE);
						}
					}
					//
					//  Enumerate all available reader devices
					//
					else
					{
						//
						//  Create structures
						//
						do
						{
							// The find record is reused for every call, so its fields are copied
							// into a new Device before the next FindNext overwrites them.
							AllDevices.Add(new Symbol.Barcode.Device(structFind.szDeviceName,
								structFind.szFriendlyName,
								structFind.dwDeviceType,
								structFind.dwDeviceModel));
							// The device is added before FindNext runs, so the record filled by
							// FindFirst is always kept. Enumeration stops at the first result
							// other than SUCCESS, and that result is not reported.
							rResult					= PInvokes.FindNext(ref structFind, hFind);
						}while(rResult==Results.SUCCESS);

						
						// The find handle is closed only on this branch, after enumeration has run
						// until FindNext stops returning SUCCESS. When FindFirst fails or throws,
						// no handle is closed.
						PInvokes.FindClose(hFind);

						//
						//  Show simulated barcode reader device
						//
						if (flag == Win32.SimulationFlagType.SIMULATION_ON)
						{
							AllDevices.Add(new Symbol.Barcode.Device(SIMULATE, "Barcode Simulation", 0, 0));
						}
						
						// Sized from the collected list, so the count covers every enumerated
						// reader plus the simulated one when it was added.
						m_AvailableDevices			= new Symbol.Barcode.Device[AllDevices.Count];

						//
						//  Fill it with data
						//
						for(int nCounter=0; nCounter<AllDevices.Count; nCounter++)
						{
							// The array is rebuilt from the fields of each collected device rather
							// than by copying references, so each entry gets its own DeviceType
							// built from the raw type value. Devices made through the public
							// constructors have no type, but every entry here came from the
							// internal four-argument constructor, so m_DeviceType is never null at
							// this point.
							m_AvailableDevices[nCounter]	= new Symbol.Barcode.Device(
								((Device)AllDevices[nCounter]).DeviceName,
								((Device)AllDevices[nCounter]).FriendlyName,
								((Device)AllDevices[nCounter]).m_DeviceType.m_nDeviceType,
								((Device)AllDevices[nCounter]).m_nDeviceModel);
						}
					}
				}
				return m_AvailableDevices;
			}
		}

		//
        //    Property to get device type
        //    
		public DeviceType DeviceType 
		{
			get
			{
				// Devices built through the public constructors have no type, so an
				// UNKNOWN/UNKNOWN DeviceType is created on first read and kept.
				if(m_DeviceType==null)
					m_DeviceType = new DeviceType();
				return m_DeviceType;
			}
		}
	}

	//////////////////////////////////////////////////////////////////////
	//
	//      DevciceType class
	//		Device type class used to get
	//      extended info about the scanner
	//
	//////////////////////////////////////////////////////////////////////
	public class DeviceType
	{
		internal uint			m_nDeviceType;
		internal SCANNER_TYPE	m_ScannerType;
		internal TRANSPORT_TYPE	m_TransportType;
	
		//
		//  Default Constructor
		//
		internal DeviceType()
		{
			m_nDeviceType	= 0;
			m_ScannerType	= SCANNER_TYPE.UNKNOWN;
			m_TransportType	= TRANSPORT_TYPE.UNKNOWN;
		}

		//
		//  Constructor setting data to the explicit values
		//
		internal DeviceType(uint DeviceType)
		{
			m_nDeviceType	= DeviceType;

			// The low 16 bits of the type value hold the scanner kind and the high 16 bits hold
			// the transport. For example, the value 0x00010002 masks to 0x0002 for the scanner and
			// 0x00010000 for the transport. Values that don't match a known case map to UNKNOWN.
			switch((SCANNER_TYPE)(DeviceType & 0x0000FFFFu))
			{
			case SCANNER_TYPE.CAMERA:
				m_ScannerType	= SCANNER_TYPE.CAMERA;
				break;
			case SCANNER_TYPE.IMAGER:
				m_ScannerType	= SCANNER_TYPE.IMAGER;
				break;
			case SCANNER_TYPE.LASER:
				m_ScannerType	= SCANNER_TYPE.LASER;
				break;
			default:
				m_ScannerType	= SCANNER_TYPE.UNKNOWN;
				break;
			}

			// The switch compares the masked high word directly, so the TRANSPORT_TYPE values must
			// already be shifted into the upper 16 bits.
			switch((TRANSPORT_TYPE)((uint)DeviceType & 0xFFFF0000u))
			{
			case TRANSPORT_TYPE.INTERNAL:
				m_TransportType	= TRANSPORT_TYPE.INTERNAL;
				break;
			case TRANSPORT_TYPE.SERIAL_SSI:
				m_TransportType	= TRANSPORT_TYPE.SERIAL_SSI;
				break;
			case TRANSPORT_TYPE.BLUETOOTH_SSI:
				m_TransportType	= TRANSPORT_TYPE.BLUETOOTH_SSI;
				break;
			default:
				m_TransportType	= TRANSPORT_TYPE.UNKNOWN;
				break;
			}
		}

		//
		//  Scanner Type property
		//
		public SCANNER_TYPE ScannerType
		{
			get{ return m_ScannerType; }
		}

		//
		//  Transport Type propety
		//
		public TRANSPORT_TYPE TransportType
		{
			get{ return m_TransportType; }
		}
	}

	//////////////////////////////////////////////////////////////////////
	//
	//      BarcodeStatus class
	//		BarcodeStatus class used to store
	//	    barcode control mode or status.	
	//
	//////////////////////////////////////////////////////////////////////

	public class BarcodeStatus:System.EventArgs
	{
		private EventTypes	m_EventType;
		private States		m_State;
		private string		m_sText;

		public BarcodeStatus(EventTypes et, States es, string s)
		{
			m_EventType	= et;
			m_State		= es;
			m_sText		= s;
		}

		//
		//  Event Type property
		//
		public EventTypes Type
		{
			get{ return m_EventType; }
		}

		//
		//  State property
		//
		public States State
		{
			get{ return m_State; }
		}

		//
		//  Text property
		//
		public string Text
		{
			get{ return m_sText; }
		}
	}

	internal class AccessBarcodeStatus:Accessable
	{
		private EventTypes	m_EventType;
		private States		m_State;
		private string		m_sText;

		//
		//  Event Type property
		//
		public EventTypes Type
		{
			get{ return m_EventType; }
		}

		//
		//  State property
		//
		public States State
		{
			get{ return m_State; }
		}

		//
		//  Text property
		//
		public string Text
		{
			get{ return m_sText; }
		}

		//
		//	Number of parameters excluding StructInfo
		//
		private static int UintCount
		{
			// This count must match the number of m_uParams slots that MarshalTo and UnmarshalFrom
			// fill.
			get{ return 2; }
		}
	    
		public AccessBarcodeStatus() 
			: base(UintCount)
		{
			// The default constructor fills placeholder values. UnmarshalFrom is expected to
			// overwrite them.
			m_EventType		= EventTypes.ERROR;
			m_State			= States.BT_CONNECTION_STATE_CONNECTED;
			m_sText			= "";
		}

		public AccessBarcodeStatus(EventTypes et, States ss, string s)
			: base(UintCount)
		{
			m_EventType		= et;
			m_State			= ss;
			m_sText			= s;
		}

		public static int MarshalBlockSize
		{
			// The block is the StructInfo header followed by one 4-byte value per parameter. With
			// UintCount of 2, that is the header size plus 8 bytes.
			get{ return SymbolMarshal.StructInfoSize + UintCount * 4; }
		}

		public override int MarshalSize
		{
			get{ return MarshalBlockSize; }
		}

		public int MarshalLength
		{
			get{ return MarshalBlockSize; }
		}

		public override int Count
		{
			get
			{
				return UintCount;
			}
		}

		//
		//	Marshall function
		//
		public override int MarshalTo(IntPtr pPtr, int nOffset)
		{
			// The header is written first and the parameters follow in fixed order: event type,
			// then state. The native layout depends on this order.
			nOffset = SymbolMarshal.MarshalStructInfoTo(pPtr, nOffset, MarshalSize, MarshalLength);

			//
			//	Fill unsigned integer array
			//
			m_uParams[0]=(uint)m_EventType;
			m_uParams[1]=(uint)m_State;
			
			// The text is never marshalled. Only the two numeric fields cross to native code.
			foreach(uint i in m_uParams)
			{
				nOffset = SymbolMarshal.MarshalDwordTo(pPtr, nOffset, i);
			}

			return nOffset;
		}

		//
		//	Unmarshall function
		//
		public override int UnmarshalFrom(IntPtr pPtr, int nOffset)
		{
			// The length passed is -1, unlike the explicit length used in MarshalTo.
			nOffset	= SymbolMarshal.UnmarshalStructInfoFrom(pPtr, nOffset, MarshalBlockSize, -1);

			//
			//	Go thru uint array
			//
			for(int i=0; i<m_uParams.Length; i++)
			{
				nOffset = SymbolMarshal.UnmarshalDwordFrom(pPtr, nOffset, ref m_uParams[i]);
			}

			//
			//	Update variables
			//
			m_EventType	= (EventTypes)((int)m_uParams[0]);	
			m_State		= (States)((int)m_uParams[1]);

			return nOffset;
		}
	}

}
