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
        /// J1939 filter of an enabled parameter: SourceAddress2 carries the source address and, once
        /// CAPIAccess.SetJ1939TFilterInfo has run, the packed filter word.
        /// </summary>
        internal struct J1939Info
        {
            internal int SourceAddress2;
            internal int Priority;
            internal bool WakeUpOnIncomingMsg;
        }
    }
}
