using System;
using System.Collections;
using System.Runtime.InteropServices;
using Symbol.Imaging.Structs;
using Symbol.Exceptions;

namespace Symbol.Imaging
{
	/// <summary>
	/// Reads capability information for one Imager; the supported list is cached, while the indexer
	/// queries the device on every call.
	/// </summary>
	public class Capabilities
	{
		public Capabilities(Imager imager)
		{
			// Make sure we were given a non-null imager object
			if (imager == null)
				throw new InvalidUsageException("The imager cannot be null. Specify a valid imager instance.");

			m_clsImager = imager;

			// Clear the supported caps
			m_aSupportedCaps = null;
		}

		/// <summary>
		/// Filled on first access and then reused, so capabilities that change later are not seen.
		/// </summary>
		public CapIDs[] SupportedCaps
		{
			get
			{
				// Query the device only the first time
				if (m_aSupportedCaps == null)
				{
					// Query device for the supported capabilities
					CAPINFO capInfo = new CAPINFO();
					capInfo.StructInfo.dwAllocated = (uint) Marshal.SizeOf(typeof(CAPINFO));
					capInfo.StructInfo.dwUsed = 8; // Marshal does not know the correct size of the CAPINFO structure
					IMGMarshal.GetCapInfo(m_clsImager.Handle, (int) InternalCapIDs.DEVCAP_SUPPORTEDCAPS, ref capInfo);

					int[] anCapIds = IMGMarshal.GetCapArray(m_clsImager.Handle, (int) InternalCapIDs.DEVCAP_SUPPORTEDCAPS, (int) capInfo.dwContainerSize);

					// Create an array to store the results
					ArrayList lstSupportedCaps = new ArrayList();
					
					// Step through the array returned from the IMGMarshal.GetCapArray function
					foreach (int i in anCapIds)
					{
						// IDs with no CapIDs member, including the internal ones, are dropped;
						// device order is kept.
						if (System.Enum.IsDefined(typeof(CapIDs), i))
						{
							CapIDs capID = (CapIDs) i;
							lstSupportedCaps.Add(capID);
						}
					}

					// Convert the ArrayList to an array
					m_aSupportedCaps = new CapIDs[lstSupportedCaps.Count];
					lstSupportedCaps.CopyTo(m_aSupportedCaps, 0);
				}

				// Return the supported caps
				return m_aSupportedCaps;
			}
		}
	
		/// <summary>
		/// A new CapabilityInfo is built on every access, which runs several native queries each
		/// time.
		/// </summary>
		public CapabilityInfo this[CapIDs capId]
		{
			get { return new CapabilityInfo(m_clsImager, capId);	}
		}

		// Reference to  Imager object
		private Imager m_clsImager;

		// Cached list of supported capabilities
		CapIDs[] m_aSupportedCaps;
	}
}
