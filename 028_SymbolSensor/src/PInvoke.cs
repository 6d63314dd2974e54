using System;
using System.Runtime.CompilerServices;


namespace Symbol.Sensor
{
    #region Delegate

    /// <summary>
    /// Delegate declaration;
    /// </summary>
    /// <param name="sensorDataCollection">The collection of data containing the recent generated data and additional information.</param>
    public delegate void OnDataHandler(SensorDataCollection sensorDataCollection);
    /// <summary>
    ///  Delegate declaration; 
    /// </summary>
    /// <param name="configData">The collection of configuration data containing the recently set values and additional information.</param>
    public delegate void OnConfigHandler(ConfigData configData);
#endregion
}
