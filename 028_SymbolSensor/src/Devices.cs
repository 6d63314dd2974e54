/*
 * Builds, once at construction, a list of every sensor the native layer reports through a
 * FindFirst/FindNext/FindClose enumeration, wrapping each fully filled SensorInfo record in a
 * Device. Callers read the list as an array or look up one sensor by a DEVICE_IDENTIFIER, which
 * maps to a sensor type plus a 1-based instance number counted in enumeration order. Native
 * failures other than "no more sensors" surface as OperationFailureException from the PInvokes
 * wrappers, so they can escape the constructor. Dispose empties and drops the list, after which
 * the object can no longer be used.
 */
namespace Symbol.Sensor
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    #region internal class Devices
    /// <summary>
    /// Represents the set of sensors supported by the device.
    /// </summary>
    internal class Devices
    {
        /// <summary>
        /// Filled only by EnumerateSensors, in native enumeration order; GetDeviceByIdentifier
        /// relies on that order to count instances.
        /// </summary>
        internal List<Device> supportedDevices;

        internal Devices()
        {
            supportedDevices = new List<Device>();
            // Enumeration runs here, so an exception from FindFirst, FindNext or FindClose aborts
            // construction; when no sensor is found the list simply stays empty.
            EnumerateSensors();
        }


        /// <summary>
        /// Gets the array of sensors supported by the device.
        /// </summary>
        internal Device[] SupportedDevices
        {
            get
            {
                // ToArray returns a new array on each call, so callers cannot change the internal
                // list through it, but every access copies all element references.
                return supportedDevices.ToArray();
            }
        }


        /// <summary>
        /// Iterates through the set of sensors on the device and populates
        /// an array of the supported types.
        /// </summary>
        private void EnumerateSensors()
        {
            // Stays IntPtr.Zero unless FindFirst hands back an enumeration handle; the finally
            // block tests this to decide whether FindClose is needed.
            IntPtr phFindHandle = IntPtr.Zero;

            try
            {
                SensorInfo sensorInfo = new SensorInfo();

                // Will be used for the first locate, so allocate the enough size.
                sensorInfo.Type = (SENSOR_TYPE)SENSOR_TYPE_INTERNAL.ALL;
                // Allocated tells the native side the full size of the record, while Used counts
                // only the header, UID and Type fields, the part filled in here as the search
                // filter, with Type set to match all sensor types.
                sensorInfo.StructInfo.Allocated = (uint)Marshal.SizeOf(sensorInfo);
                sensorInfo.StructInfo.Used = (uint)(Marshal.SizeOf(sensorInfo.StructInfo) +
                                                            Marshal.SizeOf(sensorInfo.UID) +
                                                            sizeof(SENSOR_TYPE));

                // Search for the first device and add it to the list
                uint result = PInvokes.FindFirst(ref sensorInfo, ref phFindHandle);

                // A record is accepted only if the call succeeded and the native side reports that
                // it filled the whole structure; a FIND_FIRST_NO_SENSOR result skips the loop
                // entirely and leaves the list empty.
                if ((result == (uint)Results.SUCCESS) &&
                    ((int)sensorInfo.StructInfo.Used == Marshal.SizeOf(sensorInfo)))
                {
                    supportedDevices.Add(new Device(sensorInfo));

                    // Search for the subsequest devices and add them to the list
                    do
                    {
                        // Used is reset to the header size before every call, because the previous
                        // successful call left it at the full structure size.
                        sensorInfo.StructInfo.Used = (uint)Marshal.SizeOf(sensorInfo.StructInfo);
                        result = PInvokes.FindNext(phFindHandle, ref sensorInfo);
                        // A successful but partly filled record is skipped while the loop goes on;
                        // FIND_NEXT_NO_SENSOR ends the loop, and any other failure code has
                        // already thrown inside PInvokes.FindNext.
                        if ((result == (uint)Results.SUCCESS) &&
                            ((int)sensorInfo.StructInfo.Used == Marshal.SizeOf(sensorInfo)))
                        {
                            supportedDevices.Add(new Device(sensorInfo));
                        }

                    }
                    while (result == (uint)Results.SUCCESS);
                }
            }
            finally
            {
                // Runs even when FindFirst or FindNext threw, so the enumeration handle is closed
                // on every path where one was obtained.
                if (phFindHandle != IntPtr.Zero)
                {
                    // Close the enumeration.
                    PInvokes.FindClose(phFindHandle);
                }
            }
        }

        
        /// <summary>
        /// Secures an already opened <see cref="Device"/> object with the specified device identifier.
        /// </summary>
        /// <param name="identifier">Specifies a known sensor characterized by device identifier.</param>
        /// <returns>An already opened <see cref="Device"/> object.</returns>
        internal Device GetDeviceByIdentifier(DEVICE_IDENTIFIER identifier)
        {
            Device device = null;
            int instance = 0;
            SENSOR_TYPE type = SENSOR_TYPE.UNDEFINED;

            // With no sensors at all the method returns null before reaching the switch, so even
            // an unmapped identifier does not throw in that case.
            if (SupportedDevices.Length > 0)
            {
                int count;

                // Each identifier yields a sensor type and a 1-based instance number; TEMPERATURE
                // is the only type that goes up to instance 3, every other type stops at 2.
                switch(identifier)
                {
                    // Accelerometer sensor
                    case DEVICE_IDENTIFIER.ACCELEROMETER1:
                        type = SENSOR_TYPE.ACCELEROMETER;
                        instance = 1;
                        break;
                    case DEVICE_IDENTIFIER.ACCELEROMETER2:
                        type = SENSOR_TYPE.ACCELEROMETER;
                        instance = 2;
                        break;

                    // Ambient light sensor
                    case DEVICE_IDENTIFIER.AMBIENT_LIGHT1:
                        type = SENSOR_TYPE.AMBIENT_LIGHT;
                        instance = 1;
                        break;
                    case DEVICE_IDENTIFIER.AMBIENT_LIGHT2:
                        type = SENSOR_TYPE.AMBIENT_LIGHT;
                        instance = 2;
                        break;

                    // Electric compass (e-Compass) sensor
                    case DEVICE_IDENTIFIER.ECOMPASS1:
                        type = SENSOR_TYPE.ECOMPASS;
                        instance = 1;
                        break;
                    case DEVICE_IDENTIFIER.ECOMPASS2:
                        type = SENSOR_TYPE.ECOMPASS;
                        instance = 2;
                        break;

                    // Motion sensor
                    case DEVICE_IDENTIFIER.MOTION1:
                        type = SENSOR_TYPE.MOTION;
                        instance = 1;
                        break;
                    case DEVICE_IDENTIFIER.MOTION2:
                        type = SENSOR_TYPE.MOTION;
                        instance = 2;
                        break;

                    // Orientation sensor
                    case DEVICE_IDENTIFIER.ORIENTATION1:
                        type = SENSOR_TYPE.ORIENTATION;
                        instance = 1;
                        break;
                    case DEVICE_IDENTIFIER.ORIENTATION2:
                        type = SENSOR_TYPE.ORIENTATION;
                        instance = 2;
                        break;

                    // Tilt angle sensor
                    case DEVICE_IDENTIFIER.TILT_ANGLE1:
                        type = SENSOR_TYPE.TILT_ANGLE;
                        instance = 1;
                        break;
                    case DEVICE_IDENTIFIER.TILT_ANGLE2:
                        type = SENSOR_TYPE.TILT_ANGLE;
                        instance = 2;
                        break;

                    // Humidity sensor
                    case DEVICE_IDENTIFIER.HUMIDITY1:
                        type = SENSOR_TYPE.HUMIDITY;
                        instance = 1;
                        break;
                    case DEVICE_IDENTIFIER.HUMIDITY2:
                        type = SENSOR_TYPE.HUMIDITY;
                        instance = 2;
                        break;

                    // Proximity sensor
                    case DEVICE_IDENTIFIER.PROXIMITY1:
                        type = SENSOR_TYPE.PROXIMITY;
                        instance = 1;
                        break;
                    case DEVICE_IDENTIFIER.PROXIMITY2:
                        type = SENSOR_TYPE.PROXIMITY;
                        instance = 2;
                        break;

                    // Temperature sensor
                    case DEVICE_IDENTIFIER.TEMPERATURE1:
                        type = SENSOR_TYPE.TEMPERATURE;
                        instance = 1;
                        break;
                    case DEVICE_IDENTIFIER.TEMPERATURE2:
                        type = SENSOR_TYPE.TEMPERATURE;
                        instance = 2;
                        break;
                    case DEVICE_IDENTIFIER.TEMPERATURE3:
                        type = SENSOR_TYPE.TEMPERATURE;
                        instance = 3;
                        break;

                    default:
                        // Identifiers not listed above are rejected with SENSOR_UNSUPPORTED
                        // instead of producing a null result.
                        throw new OperationFailureException(Resources.SENSOR_UNSUPPORTED,
                            Results.SENSOR_UNSUPPORTED);
                }


                // Find the specified sensor.
                if ((instance > 0) && (type != SENSOR_TYPE.UNDEFINED))
                {
                    count = 0;

                    // Counts sensors of the requested type in list order and stops at the
                    // requested one; e.g. for TEMPERATURE2 with the list [ACCELEROMETER,
                    // TEMPERATURE, MOTION, TEMPERATURE], count reaches 2 at the fourth entry,
                    // which is returned. With fewer sensors of that type, device stays null.
                    foreach (Device foundDevice in supportedDevices)
                    {
                        if ((foundDevice != null) && (foundDevice.SensorType == type))
                        {
                            count++;
                            if (count == instance)
                            {
                                device = foundDevice;
                                break;
                            }
                        }
                    }
                }
            }

            // null here means either an empty sensor list or too few sensors of the requested
            // type.
            return device;
        }


        /// <summary>
        /// Releases the resources used by the Devices object.
        /// </summary>
        internal void Dispose()
        {
            // Afterwards supportedDevices is null, so SupportedDevices, GetDeviceByIdentifier or a
            // second Dispose would throw NullReferenceException.
            supportedDevices.Clear();
            supportedDevices = null;
        }
    }
    #endregion
}
