using System;
using System.Reflection;

namespace Symbol.Imaging
{
	/// <summary>
	/// Contains the method to get the versions
	/// </summary>
	public class Version
	{
		/// <summary>
		/// Every version except the assembly one is read through this imager's handle on first
		/// request.
		/// </summary>
		Imager m_clsImager;
	
		string m_sCAPI;
		string m_sMDD;
		string m_sPDD;
		string m_sHardware;
		string m_sJpegLib;
		string m_sAssembly;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="imager">Imager object</param>
		public Version(Imager imager)
		{
			m_clsImager	= imager;
			m_sCAPI		= null;
			m_sMDD		= null;
			m_sPDD		= null;
			m_sHardware	= null;

			Assembly	asmb;
			AssemblyName	asmblyname;
			asmb = Assembly.GetExecutingAssembly();
			asmblyname = asmb.GetName();
			// The assembly version is read once here and does not depend on the imager.
			m_sAssembly = asmblyname.Version.ToString();
		}

		/// <summary>
		/// Get the version of the CAPI
		/// </summary>
		public string CAPIVersion
		{
			get
			{
				// A null field means the value has not been read yet. Once read, it is cached and
				// never refreshed for the life of this object.
				if(m_sCAPI == null)
				{
					int nVersion	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VERCAP_CAPI);
					m_sCAPI		= GetStringVersion(nVersion);
				}
				return m_sCAPI;
			}
		}

		/// <summary>
		/// Get the version of the Model Driver
		/// </summary>
		public string MDDVersion
		{
			get
			{
				if(m_sMDD == null)
				{
					int nVersion	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VERCAP_MDD);
					m_sMDD		= GetStringVersion(nVersion);
				}
				return m_sMDD;
			}
		}

		/// <summary>
		/// Get the version of the platform Driver
		/// </summary>
		public string PDDVersion
		{
			get
			{
				if(m_sPDD == null)
				{
					int nVersion	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VERCAP_PDD);
					m_sPDD		= GetStringVersion(nVersion);
				}
				return m_sPDD;
			}
		}

		/// <summary>
		/// Get the version of the hardware
		/// </summary>
		public string HardwareVersion
		{
			get
			{
				if(m_sHardware == null)
				{
					int nVersion	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VERCAP_HARDWARE);
					m_sHardware	= GetStringVersion(nVersion);
				}
				return m_sHardware;
			}
		}

		/// <summary>
		/// Get the version of the JPEGLib.
		/// </summary>
		public string JPEGLibVersion
		{
			get
			{
				if(m_sJpegLib == null)
				{
					int nVersion	= IMGMarshal.GetCapCurrValue(m_clsImager.Handle, (int)CapIDs.VERCAP_JPEGLIB);
					m_sJpegLib	= GetStringVersion(nVersion);
				}
				return m_sJpegLib;
			}
		}

		/// <summary>
		/// Get the version of the Assembly.
		/// </summary>
		public string AssemblyVersion
		{
			get
			{
				return m_sAssembly;
			}

		}


 		/// <summary>
		/// Take the int version and convert into a string format
		/// </summary>
		/// <param name="version">The int version</param>
		/// <returns> The version as a string</returns>
		internal static string GetStringVersion(int version)
		{
			// The high 16 bits become the major part and the low 16 bits the minor part. For
			// example, 0x00030001 gives "3.1". Each half is cast to short, so a half above 0x7FFF
			// prints as a negative number, and 0x0001FFFF gives "1.-1".
			short nHigh	= (short)((int)(version & 0xFFFF0000) >> 16);
			short nLow	= (short) (version & 0x0000FFFF);

			return nHigh.ToString() + "." + nLow.ToString();
		}
	}
}
