/*
 * Defines the abstract contract that a concrete Bluetooth stack fulfils, so callers can drive
 * discovery, pairing, radio control and port lookup through one base type without knowing which
 * stack lies underneath.
 */
using System;
using System.Collections;

namespace Symbol.WPAN.Bluetooth
{
	/// <summary>
	/// Implements basic interface for all bluetooth stacks
	/// </summary>
	abstract class AbstractBluetoothStack
	{
		internal bool m_bCancelRefresh;

		abstract internal void InitializeAPI();
		abstract internal void UnInitializeAPI();

        /// <summary>
        /// Returns nothing, so discovery results can only reach the caller through the passed
        /// lists, the notify handler or the Bluetooth object; the handler is passed by ref, so an
        /// implementation may replace it.
        /// </summary>
        abstract internal void DiscoverDevices(
            BTH_QUERY_ATTRIBUTES queryAttribute,
            uint queryTimeout,
            uint queryMaxDevices,
            string searchDeviceName,
            QueryClassOfDevice codFilter,
            ref RemoteDevices.RefreshNotifyEventHandler eNotify,
            Object accessCancelFlag,
            Bluetooth bluetooth,
            ArrayList remoteDevices,
            ArrayList customDevices
            );

        abstract internal void Pair(RemoteDevice rd);
        abstract internal void Unpair(RemoteDevice rd);
        abstract internal bool DiscoverServices(RemoteDevice rd);
        abstract internal BTH_RADIO_MODE GetRadioMode();
		abstract internal bool SetRadioMode(BTH_RADIO_MODE radioMode);
        abstract internal string GetLocalBluetoothAddress();
		abstract internal bool RegisterRemoteDevice(RemoteDevice rd);
		abstract internal bool DeregisterRemoteDevice(RemoteDevice rd);
		abstract internal int[] GetAvailableCOMPorts(ArrayList COMList);
    }
}
