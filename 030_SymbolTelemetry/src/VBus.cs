namespace Symbol.Telemetry
{
    /// <summary>
    /// The part of the vehicle-bus class that CAPIAccess names: an enabled parameter's J1939 filter settings.
    /// </summary>
    internal class VBus
    {
        internal class EnabledParameters
        {
            internal struct EParamInfo
            {
                internal J1939Info J1939Info;
            }
        }

        /// <summary>
        /// J1939 filter of an enabled parameter: SourceAddress is the packed filter word that
        /// CAPIAccess.SetJ1939TFilterInfo updates, SourceAddress2 the source address to filter on.
        /// </summary>
        internal struct J1939Info
        {
            internal int SourceAddress;
            internal int SourceAddress2;
            internal int Priority;
            internal bool WakeUpOnIncomingMsg;
        }
    }
}
