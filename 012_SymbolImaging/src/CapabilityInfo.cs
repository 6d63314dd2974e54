using System;
using System.Runtime.InteropServices;
using Symbol.Exceptions;
using Symbol.Imaging.Structs;

namespace Symbol.Imaging
{
	/// <summary>
	/// Snapshot of one capability's metadata, queried from the device once, when the value is
	/// constructed.
	/// </summary>
	public struct CapabilityInfo
	{
		public CapabilityInfo(Imager imager, CapIDs capId)
		{
			// Store the CID
			m_CapID = capId;

			// Default for a range
			m_tRange = Range.Empty;

			// Default for an array
			m_aAllowedValues = null;

			// Default
			m_oDefaultValue = null;

			m_clsValueType = null;

			// Query device for the supported capabilities
			CAPINFO capInfo = new CAPINFO();
			// dwAllocated is the managed size of the whole struct; dwUsed stays at 8, which is the
			// size of STRUCT_INFO's two uint fields.
			capInfo.StructInfo.dwAllocated = (uint) Marshal.SizeOf(typeof(CAPINFO));
			capInfo.StructInfo.dwUsed = 8; // Marshal does not know the correct size of the CAPINFO structure
			IMGMarshal.GetCapInfo(imager.Handle, (int) capId, ref capInfo);

			// An unsupported capability returns here with no allowed values, Range.Empty, and null
			// ValueType and DefaultValue.
			m_bIsSupported = capInfo.bSupported;

			if (!m_bIsSupported)
				return;

			// Determine the capability container type
			CapContainerTypes nContainerType = (CapContainerTypes) (int) capInfo.dwContainerId;

			// Determine the capability data type
			CapDataTypes nDataType = (CapDataTypes) (int) capInfo.dwDataTypeId;
			
			// Get the container size in BYTES
			int nContainerSize = (int) capInfo.dwContainerSize;

			// Stays null for RANGE and any unlisted container type; the enum cases and the BOOL
			// branch below read its Length, so those paths need an ENUMERATION, ARRAY or ONEVALUE
			// container.
			int[] anResults = null;
			// Filled from the device default unless the container is an ARRAY; then the enum casts below get 0.
			int nDefault = 0;

			switch (nContainerType)
			{
				case CapContainerTypes.ENUMERATION:
					anResults = IMGMarshal.GetCapEnum(imager.Handle, (int) capId, nContainerSize);
					break;
				case CapContainerTypes.ARRAY:
					anResults = IMGMarshal.GetCapArray(imager.Handle, (int) capId, nContainerSize);
					break;
				case CapContainerTypes.ONEVALUE:
					anResults = new int[1];
					// For a single-value container the one allowed value is the device default.
					anResults[0] = IMGMarshal.GetCapDfltValue(imager.Handle, (int) capId);
					break;
				case CapContainerTypes.RANGE:
					m_tRange = IMGMarshal.GetCapRange(imager.Handle, (int) capId);
					anResults = null;
					break;
			}

			// Get the default value (not for arrays because not supported)
			if (nContainerType != CapContainerTypes.ARRAY)
			{
				switch (nDataType)
				{
					case CapDataTypes.BOOL:
						nDefault = IMGMarshal.GetCapDfltValue(imager.Handle, (int) capId);
						m_oDefaultValue = (nDefault == 0) ? false : true;
						m_clsValueType = typeof(bool);
						break;

					// The default stays in nDefault so the enum cases below can cast it to their
					// own type.
					case CapDataTypes.DWORD:
						nDefault = IMGMarshal.GetCapDfltValue(imager.Handle, (int) capId);
						break;

					default:
						nDefault = IMGMarshal.GetCapDfltValue(imager.Handle, (int) capId);
						m_oDefaultValue = nDefault;
						m_clsValueType = typeof(object);
						break;
				}
			}

			// Check to see if the capability ID is an enumeration
			switch (m_CapID)
			{
				case CapIDs.DEVCAP_BITORDER:
					m_clsValueType = typeof(BitOrders);
					// ValueType and DefaultValue are replaced with the enum type here, whatever
					// the data-type switch set.
					m_aAllowedValues = System.Array.CreateInstance(typeof(BitOrders), anResults.Length);
					for (int i = 0; i < anResults.Length; i++)
						m_aAllowedValues.SetValue((BitOrders) anResults[i], i);
					m_oDefaultValue = (BitOrders) nDefault;
					return;

				case CapIDs.DEVCAP_COLORFORMAT:
					m_clsValueType = typeof(ColorFormats);
					m_aAllowedValues = System.Array.CreateInstance(typeof(ColorFormats), anResults.Length);
					for (int i = 0; i < anResults.Length; i++)
						m_aAllowedValues.SetValue((ColorFormats) anResults[i], i);
					m_oDefaultValue = (ColorFormats) nDefault;
					return;
				
				case CapIDs.IMGCAP_FILEFORMAT:
					m_clsValueType = typeof(FileFormats);
					m_aAllowedValues = System.Array.CreateInstance(typeof(FileFormats), anResults.Length);
					for (int i = 0; i < anResults.Length; i++)
						m_aAllowedValues.SetValue((FileFormats) anResults[i], i);
					m_oDefaultValue = (FileFormats) nDefault;
					return;

				case CapIDs.DEVCAP_LIGHTSOURCE:
					m_clsValueType = typeof(LightSources);
					m_aAllowedValues = System.Array.CreateInstance(typeof(LightSources), anResults.Length);
					for (int i = 0; i < anResults.Length; i++)
						m_aAllowedValues.SetValue((LightSources) anResults[i], i);
					m_oDefaultValue = (LightSources) nDefault;
					return;

				case CapIDs.DEVCAP_PLANEORCHUNKY:
					m_clsValueType = typeof(ColorDataFormats);
					m_aAllowedValues = System.Array.CreateInstance(typeof(ColorDataFormats), anResults.Length);
					for (int i = 0; i < anResults.Length; i++)
						m_aAllowedValues.SetValue((ColorDataFormats) anResults[i], i);
					m_oDefaultValue = (ColorDataFormats) nDefault;
					return;

				case CapIDs.DEVCAP_POWERMODE:
					m_clsValueType = typeof(PowerModes);
					m_aAllowedValues = System.Array.CreateInstance(typeof(PowerModes), anResults.Length);
					for (int i = 0; i < anResults.Length; i++)
						m_aAllowedValues.SetValue((PowerModes) anResults[i], i);
					m_oDefaultValue = (PowerModes) nDefault;
					return;

				case CapIDs.VFCAP_CROPSTYLE:
					m_clsValueType = typeof(CropStyles);
					m_aAllowedValues = System.Array.CreateInstance(typeof(CropStyles), anResults.Length);
					for (int i = 0; i < anResults.Length; i++)
						m_aAllowedValues.SetValue((CropStyles) anResults[i], i);
					m_oDefaultValue = (CropStyles) nDefault;
					return;

				default:
					break;
			}

			// Only non-enum capabilities get here; BOOL values become booleans, with any non-zero
			// value meaning true.
			if (nDataType == CapDataTypes.BOOL)
			{
				m_aAllowedValues = System.Array.CreateInstance(typeof(System.Boolean), anResults.Length);
				for (int i = 0; i < anResults.Length; i++)
					m_aAllowedValues.SetValue((anResults[i] == 0) ? false : true, i);
				m_oDefaultValue = (nDefault == 0) ? false : true;
				return;
			}

			// DWORD and other data types keep the raw int array, which is null for ranges, and the
			// int default.
			m_aAllowedValues = anResults;
			m_oDefaultValue = nDefault;
		}

		public CapIDs CapID
		{
			get { return m_CapID; }
		}

		public bool IsSupported
		{
			get { return m_bIsSupported; }
		}

		public Type ValueType
		{
			get { return m_clsValueType; }
		}

		public Array AllowedValues
		{
			get { return m_aAllowedValues; }
		}

		public Range AllowedValueRange
		{
			get { return m_tRange; }
		}

		public object DefaultValue
		{
			get { return m_oDefaultValue; }
		}

		// The capability ID
		private CapIDs m_CapID;

		// Indicates if the capability is supported
		private bool m_bIsSupported;

		// The type of capability
		private Type m_clsValueType;

		// Only applies if CapID is Array or Enumeration
		private System.Array m_aAllowedValues;

		// Only applies if CapID is a Range
		private Range m_tRange;
		
		// Default value of the capability
		private object m_oDefaultValue;
	}
}
