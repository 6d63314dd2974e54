namespace Symbol.IO
{
    /// <summary>
    /// Enumeration of port type 
    /// </summary>
    public enum PORT_TYPE 
    {
        /// <summary>
        /// Digital pin in 
        /// </summary>
        IO_DIGITAL_INPUT,

        /// <summary>
        /// Digital pin out
        /// </summary>
        IO_DIGITAL_OUTPUT,

        /// <summary>
        /// Analog input port
        /// </summary>
        IO_ANALOG_INPUT,

        /// <summary>
        /// System input port
        /// </summary>
		IO_SYSTEM_INPUT
    }

    /// <summary>
	/// Power sources on the I/O module
	/// </summary>
	public enum SI_POWER_SOURCE_TYPE
    {
        /// <summary>
        /// Car battery power
        /// </summary>
		IO_SI_CAR_BATTERY_POWER,

        /// <summary>
        /// Wall adapter power
        /// </summary>
        IO_SI_WALL_ADAPTER_POWER,

        /// <summary>
        /// Cigarette lighter power
        /// </summary>
        IO_SI_CIGARETTE_LIGHTER_POWER
    }
}
