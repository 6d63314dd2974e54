using System;
using System.Collections.Generic;

namespace Symbol.Sensor
{
    /// <summary>
    ///  Manages an unmanaged connection to the SensorManager
    /// Acts as the entry point into the Sensor APIs.
    /// </summary>
    public class SensorManager : IDisposable
    {
        Version pVersion;
        Devices pSupportedDevices;
        bool pIsDisposed;

        ///<summary>
        ///Returns the version of the SensorManager
        ///</summary>
        public Version Version 
        {
            get
            {
                ExceptionIfDisposed();
                // Created on first read and cached until the manager is disposed.
                if (pVersion == null)
                {
                    pVersion = new Version();
                }
                return pVersion;
            }
        }

        ///<summary>
        ///Gets all of the supported class object devices.
        ///</summary>
        public Device[] SupportedDevices
        {
            get
            {
                // pSupportedDevices is null after disposal, so the check must come before its use.
                ExceptionIfDisposed();
                return pSupportedDevices.SupportedDevices;
            }
        }

        ///<summary>
        /// Returns an array of Sensor objects that were added
        /// before.  These objects are ready to use.
        ///</summary>
        public Sensor[] AddedSensors
        {
            get
            {
                ExceptionIfDisposed();
                // Returns a copy, so changing the array does not change which sensors are tracked.
                return addedSensors.ToArray();
            }
        }

        /// <summary>
        /// Stores a list of added class objects
        /// </summary>
        private List<Sensor> addedSensors = new List<Sensor>();

        /// <summary>
        /// Initializes a SensorManager.
        /// </summary>
        public SensorManager()
        {
            pSupportedDevices = new Devices();
            this.addedSensors = new List<Sensor>();
        }

        ~SensorManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Adds a class object sensor with the device information
        /// specified.
        /// </summary>
        /// <param name="device">Information of the sensor device to
        /// create the class object for.</param>
        /// <returns>The sensor object that can be used to configure and
        /// monitor the hardware sensor device.</returns>
        /// <exception cref="OperationFailureException">Thrown when a 
        ///   device was not created.</exception>
        /// <seealso href="symbol_sensor_functions.htm#SensorManager_AddSensor">
        ///  Example: SensorManager.AddSensor</seealso>
        public Sensor AddSensor(Device device)
        {
            ExceptionIfDisposed();
            return CreateSensor(device);
        }

        /// <summary>
        /// Adds a class object sensor with the device information that
        /// matches the specified device identifier.
        /// </summary>
        /// <param name="identifier">The device identifier identifying the
        /// physical sensor to create the object for.</param>
        /// <returns>The sensor object for the matching device.</returns>
        /// <exception cref="OperationFailureException">Thrown when a device
        /// was not created.</exception>
        /// <seealso href="symbol_sensor_functions.htm#SensorManager_AddSensor">
        ///  Example: SensorManager.AddSensor</seealso>
        public Sensor AddSensor(DEVICE_IDENTIFIER identifier)
        {
            ExceptionIfDisposed();
            Device tempDevice = pSupportedDevices.GetDeviceByIdentifier(identifier);
            // A null result means no supported device has this identifier.
            if (tempDevice != null)
            {
                Sensor tempSensor = CreateSensor(tempDevice);
                return tempSensor;
            }
            throw new OperationFailureException(Resources.SENSOR_NOT_FOUND ,Results.SENSOR_NOT_FOUND);
        }

        /// <summary>
        /// Removes the class object sensor.
        /// </summary>
        /// <param name="sensor">The sensor object that needs to be removed.</param>
        /// <exception cref="OperationFailureException">Thrown when a 
        ///   sensor was not removed.</exception>
        /// <seealso href="symbol_sensor_functions.htm#SensorManager_DeleteSensor">
        ///  Example: SensorManager.DeleteSensor</seealso>
        public void DeleteSensor(Sensor sensor)
        {
            ExceptionIfDisposed();
            DeleteSensorHelper(sensor);            
        }

        /// <summary>
        /// Deletes all of the currently registered sensor class objects.
        /// </summary>
        private void DeleteAllSensorsHelper()
        {
            int totalDisabled = 0; int totalLeftEnabled = 0;
            ENABLE_MODE mode = ENABLE_MODE.DEFAULT;
            // Iterates from the end because DeleteSensorHelper removes each entry from
            // addedSensors, which would shift the indices still to be visited in a forward loop.
            for (int count = addedSensors.Count - 1; count >= 0; count--)
            {
                // The enable mode is read before deletion, because deletion disposes the sensor.
                // It decides which count a failed deletion adds to.
                if (!addedSensors[count].IsDisposed)
                {
                    mode = addedSensors[count].Config.EnableMode;
                }
                try
                {
                    DeleteSensorHelper(addedSensors[count]);
                }
                catch 
                {
                    // Failures are tallied by enable mode: DEFAULT counts as disabled, any other
                    // mode as left enabled.
                    if (mode == ENABLE_MODE.DEFAULT)
                    {
                        totalDisabled++;
                    }
                    else
                    {
                        totalLeftEnabled++;
                    }
                }
            }
            // Empties the list whether or not any deletion failed, so no sensor stays tracked
            // after a delete-all.
            addedSensors.Clear();
            // Every sensor is attempted before one combined exception is raised. For example, 2
            // failures in DEFAULT mode and 1 in another mode put "2" in place of "%1d" and "1" in
            // place of "%2d".
            if ((totalDisabled > 0) || (totalLeftEnabled > 0))
            {
                string msg = string.Empty;
                msg = Resources.ERROR_DELETE_ALL_SENSORS.Replace("%1d", totalDisabled.ToString());
                msg = msg.Replace("%2d", totalLeftEnabled.ToString());
                throw new OperationFailureException(msg, Results.ERROR_DELETE_ALL_SENSORS);
            }
        }

        /// <summary>
        /// Helper function to remove a sensor.
        /// </summary>
        /// <param name="sensor">The sensor to remove.</param>
        private void DeleteSensorHelper(Sensor sensor)
        {
            // A null sensor is ignored without an exception.
            if(sensor != null)
            {
                // Remove returns false for a sensor that this manager did not add or has already
                // removed. That case throws INVALID_OBJECT and leaves the sensor undisposed.
                bool bReturn = addedSensors.Remove(sensor);
                if (bReturn)
                {
                    // The sensor is untracked before it is disposed, so a Dispose that throws does
                    // not leave it in the list.
                    sensor.Dispose();
                }
                else
                {
                    throw new OperationFailureException(Resources.INVALID_OBJECT, Results.INVALID_OBJECT);
                }
            }
        }

        /// <summary>
        /// Removes all sensor object instances.
        /// </summary>
        /// <exception cref="OperationFailureException">Thrown when one or 
        ///more sensors could not be disposed.</exception>
        /// <seealso href="symbol_sensor_functions.htm#SensorManager_DeleteAllSensors">
        ///  Example: SensorManager.DeleteAllSensors</seealso>
        public void DeleteAllSensors()
        {
            ExceptionIfDisposed();
            DeleteAllSensorsHelper();
        }

        /// <summary>
        /// Helper function to create the class object for the specific
        /// sensor.
        /// </summary>
        /// <param name="device">The device information for the 
        /// specific sensor device.</param>
        /// <returns>The newly created class object for the physical sensor.</returns>
        private Sensor CreateSensor(Device device)
        {
            Sensor sensor = null;
            // A null device gives back null and adds nothing to the list.
            if (device == null)
            {
                return sensor;
            }
            // Only a device found in this manager's supported-device list is accepted.
            if (this.pSupportedDevices.supportedDevices.LastIndexOf(device) < 0)
            {
                throw new OperationFailureException(Resources.INVALID_OBJECT, Results.INVALID_OBJECT);
            }
            switch (device.SensorType)
            {
                case SENSOR_TYPE.ACCELEROMETER:
                    sensor = new Accelerometer(device);
                    break;
                case SENSOR_TYPE.AMBIENT_LIGHT:
                    sensor = new AmbientLight(device);
                    break;
                case SENSOR_TYPE.ECOMPASS:
                    sensor = new ECompass(device);
                    break;
                case SENSOR_TYPE.HUMIDITY:
                    sensor = new Humidity(device);
                    break;
                case SENSOR_TYPE.MOTION:
                    sensor = new Motion(device);
                    break;
                case SENSOR_TYPE.ORIENTATION:
                    sensor = new Orientation(device);
                    break;
                case SENSOR_TYPE.PROXIMITY:
                    sensor = new Proximity(device);
                    break;
                case SENSOR_TYPE.TEMPERATURE:
                    sensor = new Temperature(device);
                    break;
                case SENSOR_TYPE.TILT_ANGLE:
                    sensor = new TiltAngle(device);
                    break;
                default:
                    throw new OperationFailureException(Resources.SENSOR_UNSUPPORTED, Results.SENSOR_UNSUPPORTED);
            }
            // Only reached after a successful construction. Unsupported types throw before
            // anything is tracked.
            addedSensors.Add(sensor);
            return sensor;
        }

        /// <summary>
        /// Pattern to dispose the sensor objects.
        /// </summary>
        private void Dispose(bool isUserCall)
        {
            if (pIsDisposed)
            {
                return;
            }
            try
            {
                // Set first, so a repeated Dispose returns at once and public members throw
                // ObjectDisposedException, even if deleting the sensors throws.
                pIsDisposed = true;
                if (isUserCall)
                {
                    DeleteAllSensorsHelper();
                }
            }
            finally
            {
                this.pVersion = null;
                // From here on the list is null, which is why every public member checks for
                // disposal first.
                this.addedSensors = null;
                if(isUserCall && this.pSupportedDevices != null)
                {
                    this.pSupportedDevices.Dispose();
                    this.pSupportedDevices = null;
                }

                // Only an explicit Dispose suppresses finalization. The finalizer passes false.
                if (isUserCall)
                {
                    GC.SuppressFinalize(this);
                    GC.Collect();
                }
            }
        }

        /// <summary> Throws an exception if the object is already disposed </summary>
        private void ExceptionIfDisposed()
        {
            if (pIsDisposed)
            {
                throw new ObjectDisposedException(string.Empty);
            }
        }

        /// <summary>
        /// Pattern to dispose resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }		
    }
}
