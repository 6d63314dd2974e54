/*
 * Forwards the opening and closing of a fusion context to FusionMarshal, either by access type,
 * which returns the new handle, or through a handle passed in.
 */
using System;

namespace Symbol.Fusion
{
	internal class Action
	{
		#region Constructor

		internal Action()
		{
		}

		#endregion

		internal FINTRF_CONTEXTHANDLE Open(FusionAccessType accessType)
		{
			return FusionMarshal.OpenFusion(accessType);
		}

		internal void Open(ref FINTRF_CONTEXTHANDLE handle)
		{
			FusionMarshal.OpenFusion(ref handle);
		}

		internal void Close(FusionAccessType accessType)
		{
			FusionMarshal.CloseFusion(accessType);
		}

		internal void Close(FINTRF_CONTEXTHANDLE handle)
		{
			FusionMarshal.CloseFusion(handle);
		}
	}
}
