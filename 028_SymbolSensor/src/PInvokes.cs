/*
 * Declares the native sensor functions in SensorAPI.dll and a few event and wait functions from
 * Coredll.dll, and exposes them through internal static wrappers. Most sensor wrappers check the
 * native return code and pass any value other than SUCCESS to ExceptionForFailures, which throws
 * an OperationFailureException carrying that code. FindFirst, FindNext and the empty-buffer path
 * of GetBufferData let specific "no sensor" or "no data" codes through as ordinary results so
 * callers can end loops on them. GetSensorData, ClearBuffer, StartSampling, StopSampling,
 * GetChangedProperty and the filled-buffer path of GetBufferData return raw codes for the caller
 * to judge.
 */
namespace Symbol.Sensor
{

    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Contains entry point definitions for unmanaged functions.
    /// Converts data to underlying types that the marshaler can work
    /// with and makes other adjustments.
    /// Throws exceptions for error conditions.
    /// </summary>
    internal class PInvokes
    {
        #region Native result codes

        // Returned when the component does not support version queries.
        private const uint VERSION_UNSUPPORTED = 0xE0000001;

        // Returned when the first locate finds no sensor.
        private const uint FIND_FIRST_NO_SENSOR = 0xE000000C;

        // Returned when the enumeration has no further sensors.
        private const uint FIND_NEXT_NO_SENSOR = 0xE000000D;

        // Returned when the buffer holds no samples.
        private const uint BUFFER_NO_DATA = 0xE0000012;

        #endregion

        #region Native externs

        //This method obtains the version of the specified component.
        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_GetVersion(SYSTEM_COMPONENT eComponent,
                                               ref SensorVersion ptVersion);


        // These methods enable the callers to locate sensors in the device.
        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_FindFirst(ref SensorInfo ptSensorInfo,
                                            ref IntPtr phFindHandle);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_FindNext(IntPtr hFindHandle,
                                           ref SensorInfo ptSensorInfo);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_FindClose(IntPtr hFindHandle);


        // These methods enable the callers to control the status of sensors in the device.
        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_Open(ENABLE_MODE eMode,
                                       ref SensorInfo ptSensorInfo,
                                       ref IntPtr phSensor);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_Close(IntPtr hSensor);


        // These methods enable the callers to access properties of sensors in the device.
        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_GetProperty(IntPtr hSensor,
                                              CONFIG_TYPE_INTERNAL eProperty,
                                              ref int pnValue);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_SetProperty(IntPtr hSensor,
                                              CONFIG_TYPE_INTERNAL eProperty,
                                              int nValue);


        // These methods enable the callers to read data from sensors in the device.
        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_GetSensorData(IntPtr hSensor, ref SensorDataGeneric ptData);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_SetBufferSize(IntPtr hSensor, uint dwMaxSampleCount);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_ClearBuffer(IntPtr hSensor);


        // These methods enable the callers to control sampling.
        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_StartSampling(IntPtr hSensor);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_StopSampling(IntPtr hSensor);

        /// <summary>
        /// Takes a raw pointer rather than an array, so the managed GetBufferData wrapper pins the
        /// caller's array and passes its address.
        /// </summary>
        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_GetBufferData(IntPtr hSensor,
                                                IntPtr ptDataBuffer,
                                                ref uint pdwSampleCount,
                                                ref uint pdwDropCount);


        // Register data notification
        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_RegisterDataNotification(IntPtr hSensor,
                                                           NOTIFIER_TYPE eNotifierType,
                                                           IntPtr lpNotifier,
                                                           uint dwNotifyThreshold);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_DeregisterDataNotification(IntPtr hSensor);


        // Register configuration notification
        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_RegisterPropertyNotification(IntPtr hSensor,
                                                               NOTIFIER_TYPE eNotifierType,
                                                               IntPtr lpNotifier);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_DeregisterPropertyNotification(IntPtr hSensor);

        [DllImport("SensorAPI.dll")]
        static extern uint SENSOR_GetChangedProperty(IntPtr hSensor,
                                                     ref CONFIG_TYPE pProp,
                                                     ref int plNewValue);

        #endregion


        #region Underlying OS externs

        /// <summary>
        /// This overload takes EVENT_ACTION and records the last error; the event wrappers below
        /// pass an int, so overload resolution binds them to the int overload declared after
        /// CreateEvent instead.
        /// </summary>
        [DllImport("Coredll.dll", SetLastError = true)]
        static extern int EventModify(IntPtr hEvent, EVENT_ACTION action);

        /// <summary>
        /// The two BOOL parameters are declared as uint, so callers pass 0 for false and any other
        /// value for true.
        /// </summary>
        [DllImport("COREDLL.dll", EntryPoint = "CreateEvent")]
        static extern IntPtr CreateEvent(IntPtr u, uint bManualReset,
            uint bInitialState, IntPtr pName);

        [DllImport("COREDLL.dll", EntryPoint = "EventModify")]
        static extern uint EventModify(IntPtr hEvent, int nEventSet);

        /// <summary>
        /// Bound under a name with a _W suffix so that the internal wrapper can keep the plain name
        /// WaitForMultipleObjects.
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint = "WaitForMultipleObjects", SetLastError = true)]
        static extern uint WaitForMultipleObjects_W(uint nCount,
            IntPtr[] lpHandles, bool fWaitAll, uint dwMilliseconds);

        [DllImport("COREDLL.dll", EntryPoint = "CloseHandle")]
        static extern int CloseHandle(IntPtr hEvent);

        /// <summary>
        /// Declared to return the Results enum directly rather than a raw integer.
        /// </summary>
        [DllImport("COREDLL.DLL")]
        static extern Results GetLastError();

        #endregion

        #region API extern wrapper

        // Wrapper to convert failures to exceptions.
        private static void ExceptionForFailures(string methodName, uint returnValue)
        {
            // SUCCESS returns silently and every other code ends in a throw, so callers can treat
            // a normal return as success.
            if (returnValue != (uint)Results.SUCCESS)
            {
                // Get the value of the message that relates to the return value.
                string resxValue = String.Empty;

                try
                {
                    // The resource key is the Results member name for the code; a code with no
                    // matching member converts to its number text, and a key with no resource
                    // yields null, which leaves the message as the method name followed by ": ".
                    resxValue = Resources.ResourceManager.GetString(((Results)returnValue).ToString());
                }
                catch
                {
                    // If the lookup itself throws, the exception still carries the native code,
                    // with only the method name as its message.
                    throw new OperationFailureException(methodName, returnValue);
                }

                throw new OperationFailureException(methodName + ": " + resxValue, returnValue);
            }
        }


        // These methods enable callers to request version information for the sensor framework (platform).
        internal static void GetVersion(SYSTEM_COMPONENT component, ref SensorVersion version)
        {
            uint retValue = SENSOR_GetVersion(component, ref version);

            if (retValue != (uint)Results.SUCCESS)
            {
                // A component that cannot report its version yields an all-zero version with an
                // empty string instead of an exception; any other failure throws.
                if (retValue == VERSION_UNSUPPORTED)
                {
                    version.Build = 0;
                    version.Major = 0;
                    version.Minor = 0;
                    version.Version = string.Empty;
                }
                else
                {
                    ExceptionForFailures("SENSOR_GetVersion", retValue);
                }
            }
        }

        // These methods enable the callers to locate sensors in the device.
        internal static uint FindFirst(ref SensorInfo sensorInfo, ref IntPtr findHandle)
        {
            uint retValue = SENSOR_FindFirst(ref sensorInfo, ref findHandle);

            // FIND_FIRST_NO_SENSOR is returned rather than thrown, so a device without sensors
            // simply yields an empty enumeration.
            if ((retValue != (uint)Results.SUCCESS) && (retValue != FIND_FIRST_NO_SENSOR))
            {
                ExceptionForFailures("SENSOR_FindFirst", retValue);
            }
            return retValue;
        }


        internal static uint FindNext(IntPtr findHandle, ref SensorInfo sensorInfo)
        {
            uint retValue = SENSOR_FindNext(findHandle, ref sensorInfo);

            // FIND_NEXT_NO_SENSOR is the normal end of the enumeration and is returned so the
            // caller's loop condition can stop on it.
            if ((retValue != (uint)Results.SUCCESS) && (retValue != FIND_NEXT_NO_SENSOR))
            {
                ExceptionForFailures("SENSOR_FindNext", retValue);
            }
            return retValue;
        }

        /// <summary>
        /// Called from the finally block in Devices.EnumerateSensors, so an exception thrown here
        /// replaces any exception already in flight there.
        /// </summary>
        internal static void FindClose(IntPtr findHandle)
        {
            uint retValue = SENSOR_FindClose(findHandle);

            if (retValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_FindClose", retValue);
            }
        }


        // These methods enable the callers to control the status of sensors in the device.
        internal static void Open(ENABLE_MODE mode, ref SensorInfo sensorInfo, ref IntPtr sensorHandle)
        {
            uint retValue = SENSOR_Open(mode, ref sensorInfo, ref sensorHandle);

            if (retValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_Open", retValue);
            }
        }

        internal static void Close(IntPtr sensorHandle)
        {
            uint retValue = SENSOR_Close(sensorHandle);

            if (retValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_Close", retValue);
            }
        }


        // These methods enable the callers to access properties of sensors in the device.
        internal static void GetProperty(IntPtr sensorHandle, CONFIG_TYPE_INTERNAL property, ref int value)
        {
            uint retValue = SENSOR_GetProperty(sensorHandle, property, ref value);

            if (retValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_GetProperty", retValue);
            }
        }

        internal static void SetProperty(IntPtr sensorHandle, CONFIG_TYPE_INTERNAL property, int value)
        {
            uint retValue = SENSOR_SetProperty(sensorHandle, property, value);

            if (retValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_SetProperty", retValue);
            }
        }


        // These methods enable the callers to read data from sensors in the device.
        internal static uint GetSensorData(IntPtr sensorHandle, ref SensorDataGeneric data)
        {
            // The return value is passed to the caller unchecked.
            return SENSOR_GetSensorData(sensorHandle, ref data);
        }

        internal static void SetBufferSize(IntPtr sensorHandle, uint maxSampleCount)
        {
            uint retValue = SENSOR_SetBufferSize(sensorHandle, maxSampleCount);

            if (retValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_SetBufferSize", retValue);
            }
        }

        internal static uint ClearBuffer(IntPtr sensorHandle)
        {
            // The return value is passed to the caller unchecked.
            return SENSOR_ClearBuffer(sensorHandle);
        }


        // These methods enable the callers to control sampling.
        internal static uint StartSampling(IntPtr sensorHandle)
        {
            // Returns the native code unchecked; deciding whether a failure matters is left to the
            // caller, as in StopSampling below.
            return SENSOR_StartSampling(sensorHandle);
        }


        internal static uint StopSampling(IntPtr sensorHandle)
        {
            return SENSOR_StopSampling(sensorHandle);
        }


        /// <summary>
        /// Has two paths: a non-empty array is pinned and filled directly by the native call, with
        /// the code returned unchecked, while an empty array sends a null pointer and lets only
        /// SUCCESS or BUFFER_NO_DATA return. A null array throws NullReferenceException at the
        /// Length check.
        /// </summary>
        internal static uint GetBufferData(IntPtr sensorHandle,
                                           SensorDataGeneric[] dataBuffer,
                                           ref uint sampleCount,
                                           ref uint dropCount)
        {
            uint returnValue = 0;

            if (dataBuffer.Length > 0)
            {
                // Pinning stops the garbage collector from moving the array while native code
                // writes samples into it; the address stays valid only until Free.
                GCHandle pinnedData = GCHandle.Alloc(dataBuffer, GCHandleType.Pinned);

                try
                {
                    IntPtr dataAddress = pinnedData.AddrOfPinnedObject();

                    returnValue = SENSOR_GetBufferData(sensorHandle, dataAddress,
                        ref sampleCount, ref dropCount);
                }
                finally
                {
                    // Free object.
                    if (pinnedData.IsAllocated)
                    {
                        // Runs even if the native call throws, so the pin never outlives this
                        // method.
                        pinnedData.Free();
                    }
                }
            }
            else
            {
                returnValue = SENSOR_GetBufferData(sensorHandle, IntPtr.Zero, ref sampleCount, ref dropCount);

                // BUFFER_NO_DATA counts as a normal result on this path; any other non-success
                // code throws.
                if ((returnValue != (uint)Results.SUCCESS) &&
                    (returnValue != BUFFER_NO_DATA))
                {
                    ExceptionForFailures("SENSOR_GetBufferData", returnValue);
                }
            }

            return returnValue;
        }


        // Register data notification
        internal static void RegisterDataNotification(IntPtr sensorHandle,
                                                      NOTIFIER_TYPE notifierType,
                                                      IntPtr notifier,
                                                      uint notifyThreshold)
        {
            // notifier and notifyThreshold go to the native side unchanged; only the returned code
            // is checked.
            uint returnValue = SENSOR_RegisterDataNotification(sensorHandle, notifierType,
                notifier, notifyThreshold);

            if (returnValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_RegisterDataNotification", returnValue);
            }
        }

        internal static void DeregisterDataNotification(IntPtr sensorHandle)
        {
            uint returnValue = SENSOR_DeregisterDataNotification(sensorHandle);

            if (returnValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_DeregisterDataNotification", returnValue);
            }
        }

        // Register configuration notification
        internal static void RegisterPropertyNotification(IntPtr sensorHandle,
                                                          NOTIFIER_TYPE notifierType,
                                                          IntPtr notifier)
        {
            uint returnValue = SENSOR_RegisterPropertyNotification(sensorHandle,
                notifierType, notifier);

            if (returnValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_RegisterPropertyNotification", returnValue);
            }
        }


        internal static void DeregisterPropertyNotification(IntPtr sensorHandle)
        {
            uint returnValue = SENSOR_DeregisterPropertyNotification(sensorHandle);

            if (returnValue != (uint)Results.SUCCESS)
            {
                ExceptionForFailures("SENSOR_DeregisterPropertyNotification", returnValue);
            }
        }


        /// <summary>
        /// Returns the native code unchecked, so the caller has to test it before relying on what
        /// was written to property and newValue.
        /// </summary>
        internal static uint GetChangedProperty(IntPtr sensorHandle,
                                                ref CONFIG_TYPE property,
                                                ref int newValue)
        {
            return SENSOR_GetChangedProperty(sensorHandle, ref property, ref newValue);
        }

        #endregion


        #region Underlying OS wrapper

        internal static IntPtr CreateEventWrapper(IntPtr hEvent, uint bManualReset,
            uint bInitialState, IntPtr pName)
        {

            // A zero handle means creation failed and becomes an OPERATION_FAILED exception;
            // otherwise the caller owns the returned handle and releases it with
            // CloseHandleWrapper.
            IntPtr nHandle = CreateEvent(hEvent, bManualReset, bInitialState, pName);

            if (nHandle == IntPtr.Zero)
            {
                throw new OperationFailureException("CreateEvent: " + Resources.OPERATION_FAILED,
                    Results.OPERATION_FAILED);
            }
            return nHandle;
        }


        internal static void ResetEventWrapper(IntPtr hEvent)
        {
            // The int argument selects the int EventModify overload; its result is neither checked
            // nor returned, as also in SetEventWrapper.
            EventModify(hEvent, (int)EVENT_ACTION.EVENT_RESET);
        }


        internal static void SetEventWrapper(IntPtr hEvent)
        {
            EventModify(hEvent, (int)EVENT_ACTION.EVENT_SET);
        }

        internal static void CloseHandleWrapper(IntPtr hEvent)
        {
            // CloseHandle's result is ignored; the handle must not be used after this call.
            CloseHandle(hEvent);
        }

        internal static uint WaitForMultipleObjects(uint nCount, IntPtr[] lpHandles,
            bool fWaitAll, uint dwMilliseconds)
        {
            // Returns the raw wait result, such as WAIT_OBJECT_0 plus the index of the signalled
            // handle or a timeout code, for the caller to interpret; nCount must not exceed
            // lpHandles.Length.
            return WaitForMultipleObjects_W(nCount, lpHandles, fWaitAll, dwMilliseconds);
        }

        #endregion
    }
}
