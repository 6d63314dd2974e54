/*
 * Drives the real display through DisplayMarshal, so every getter makes a fresh native call and
 * refreshes the matching cached field. Setters check the level count from the DLL before writing.
 * The constructor reads all five settings from the hardware and builds the Version before calling
 * StartEventThread, so the polling baselines match the device's current state.
 */
using System;
using System.Runtime.InteropServices;
using Symbol.Exceptions;

namespace Symbol.Display
{
	public class StandardDisplay : Controller
	{
		//Constructor////////////////////
		public StandardDisplay(Device Device) : base(Device)
		{
			//confirm the right device is provided////
			if(Device!=Symbol.Display.Device.StandardDisplay)
			{
				throw new Symbol.Exceptions.InvalidDataTypeException("StandardDisplay required");
			}

			// Each getter already stores into its field, so these lines force the hardware reads
			// before polling starts; a failing native call throws out of the constructor.
			m_BacklightIntensityLevels = this.BacklightIntensityLevels; ;
			m_BacklightIntensityLevel = this.BacklightIntensityLevel;
			m_BacklightState = this.BacklightState;

			m_ContrastLevels = this.ContrastLevels;;
			m_ContrastLevel = this.ContrastLevel;;

			m_Version = new Version(Device);
			StartEventThread();
		}


        public override DisplayStatus GetNextStatus()
        {
            try { return (DisplayStatus)m_clsStatusMW.GetNextObject(); }
            catch { return null; }

        }

      
		public override Int32 BacklightIntensityLevels
		{
			get{
				m_BacklightIntensityLevels = (int)DisplayMarshal.GetBacklightIntensityLevels();
				return(m_BacklightIntensityLevels);
			}
		}

 
		public override Int32 BacklightIntensityLevel
		{
			get{
				m_BacklightIntensityLevel = (int)DisplayMarshal.GetBacklightIntensity();
				return(m_BacklightIntensityLevel);
			}
			set
			{
				if(value <0)
					throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");

				// The level count is read from the DLL on each set and used as an exclusive bound:
				// with 5 levels, 0 through 4 are written and 5 throws.
				uint maxLevel = (uint)BacklightIntensityLevels;
				if(value < maxLevel)
				{
					DisplayMarshal.SetBacklightIntensity((uint)value);
					m_BacklightIntensityLevel = value;
				}
				else
					throw new OperationFailureException("BacklightIntensityLevels-Out of Range",Results.E_GEN_TRYAGAIN);
			}
		}


		public override BacklightState BacklightState
		{
			get{
				m_BacklightState = DisplayMarshal.GetBacklightState();
				return(m_BacklightState);
			}
			set
			{
				DisplayMarshal.SetBacklightState(value);
				m_BacklightState = value;
			}
		}

		public override Int32 ContrastLevels
		{
			get{
				m_ContrastLevels = (int)DisplayMarshal.GetContrastLevels();
				return(m_ContrastLevels);
			}
		}


		public override Int32 ContrastLevel
		{
			get{
				m_ContrastLevel = ((int)DisplayMarshal.GetContrast()); 
				return(m_ContrastLevel);
			}
			set
			{
				if(value <0)
					throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");
				// Uses the same exclusive bound as the intensity setter; with 8 levels, the
				// highest accepted contrast is 7.
				uint maxLevel = (uint)ContrastLevels;
				if((uint)value < maxLevel)
				{
					DisplayMarshal.SetContrast((uint)value);
					m_ContrastLevel = value;
				}
				else
					throw new OperationFailureException("ContrastLevels-Out of Range",Results.E_GEN_TRYAGAIN);
			}
		}

 
		//version////// 
		public override Version Version
		{
			get{return(m_Version);}
		}
	}
}
