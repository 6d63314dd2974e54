/*
 * Keeps the cached buffer size and notify threshold for a sensor and applies changes to the
 * device. Set validates the pair and picks an order for the two changes so the threshold never
 * exceeds the buffer. If the second change fails, it tries to roll back the first and maps a
 * double failure to a combined result code. SetConfig pushes the cached buffer size again when
 * Config.SetConfig runs it, and Dispose drops both references.
 */
using System;

namespace Symbol.Sensor
{
    public class Buffering
    {
        /// <summary>
        /// Cache of the values last applied. It starts at 1/1 from the BufferingParams defaults.
        /// </summary>
        private BufferingParams pBufferingParams;
        private Config pConfig;

        internal Buffering(Config config)
        {
            pConfig = config;
            pBufferingParams = new BufferingParams();
        }

        /// <summary>
        /// Returns a copy, so changes the caller makes to the result do not alter the cache.
        /// </summary>
        public BufferingParams Get()
        {
            pConfig.pSensor.ExceptionIfNotEnabled();
            return new BufferingParams(pBufferingParams.BufferSize, pBufferingParams.NotifyThreshold);
        }

        public void Set(BufferingParams bufferingParams)
        {
            pConfig.pSensor.ExceptionIfNotEnabled();

            // Both values must be at least 1, and the buffer must be at least as large as the
            // threshold: (4, 5) is rejected and (5, 5) is accepted.
            if ((bufferingParams.BufferSize < 1) || (bufferingParams.NotifyThreshold < 1))
            {
                throw new OperationFailureException(Resources.INVALID_CONFIG_VALUE, Results.INVALID_CONFIG_VALUE);
            }

            if (bufferingParams.BufferSize < bufferingParams.NotifyThreshold)
            {
                throw new OperationFailureException(Resources.BUFFER_SIZE_SMALLER_THAN_NOTIFY_THRESHOLD, Results.BUFFER_SIZE_SMALLER_THAN_NOTIFY_THRESHOLD);
            }

            // Snapshot taken before any change, used as the rollback target.
            BufferingParams origBufferingParams = new BufferingParams(pBufferingParams.BufferSize, pBufferingParams.NotifyThreshold);
            
            // Seems like the system wants NotifyThreshold <= BufferSize, so
            // change the larger thing first
            if(bufferingParams.NotifyThreshold < pBufferingParams.BufferSize)
            {
                SetNotifyThreshold(bufferingParams.NotifyThreshold);

                try
                {
                    SetBufferSize(bufferingParams.BufferSize);
                }
                catch (Exception ex)
                {
                    try
                    {
                        SetNotifyThreshold(origBufferingParams.NotifyThreshold);
                    }
                    catch (OperationFailureException ofex)
                    {
                        // Failing to deregister means the new threshold is still in force, so a
                        // combined code is reported instead.
                        if (ofex.Result == unchecked((UInt32)Results.FAILED_TO_SET_NOTIFY_THRESHOLD_EXISTING_VALUES_USED))
                        {
                            throw new OperationFailureException(Resources.FAILED_TO_SET_BUFFER_SIZE_NEW_NOTIFY_THRESHOLD_SET, Results.FAILED_TO_SET_BUFFER_SIZE_NEW_NOTIFY_THRESHOLD_SET);
                        }
                        // The re-registration failed, so the cache is reset to the old threshold
                        // and the restore error is rethrown.
                        pBufferingParams.NotifyThreshold = origBufferingParams.NotifyThreshold;
                        
                        throw ofex;
                    }

                    // The threshold is back at its old value, so the buffer-size error is
                    // rethrown.
                    throw ex;
                }
            }
            // Otherwise, change the bigger of BufferSize and NotifyThreshold first
            else
            {
                SetBufferSize(bufferingParams.BufferSize);

                try
                {
                    SetNotifyThreshold(bufferingParams.NotifyThreshold);
                }
                catch (OperationFailureException ofex)
                {
                    try
                    {
                        SetBufferSize(origBufferingParams.BufferSize);
                    }
                    catch {
                        // The buffer could not be restored either, so the threshold error is
                        // translated into a code saying the new buffer size is in place.
                        if (ofex.Result == unchecked((UInt32)Results.FAILED_TO_SET_NOTIFY_THRESHOLD_EXISTING_VALUES_USED))
                        {
                            throw new OperationFailureException(Resources.FAILED_TO_SET_NOTIFY_THRESHOLD_NEW_BUFFER_SIZE_SET, Results.FAILED_TO_SET_NOTIFY_THRESHOLD_NEW_BUFFER_SIZE_SET);
                        }
                        else if (ofex.Result == unchecked((UInt32)Results.FAILED_TO_SET_NOTIFY_THRESHOLD_NO_NOTIFICATIONS))
                        {
                            throw new OperationFailureException(Resources.FAILED_TO_SET_NOTIFY_THRESHOLD_NO_NOTIFICATIONS_NEW_BUFFER_SIZE_SET, Results.FAILED_TO_SET_NOTIFY_THRESHOLD_NO_NOTIFICATIONS_NEW_BUFFER_SIZE_SET);
                        }
                    }

                    // Also reached when the restore succeeded, or when the error code matches
                    // neither case.
                    throw ofex;
                }

            }
        }

        /// <summary>
        /// Calls the device only when the size changes. The cache is updated only after the native
        /// call returns.
        /// </summary>
        private void SetBufferSize(UInt32 buffSz)
        {
            if(buffSz != pBufferingParams.BufferSize)
            {
                PInvokes.SetBufferSize(pConfig.pSensor.SensorHandle, buffSz);
                pBufferingParams.BufferSize = buffSz;
            }
        }

        private void SetNotifyThreshold(UInt32 notifyThreshold)
        {
            if (notifyThreshold != pBufferingParams.NotifyThreshold)
            {
                // Without a registered notification, the value is only cached; it takes effect at
                // the next registration.
                if(!pConfig.pSensor.DataNotificationRegistered)
                {
                    // Just update the internal value and return
                    pBufferingParams.NotifyThreshold = notifyThreshold;

                    return;
                }

                try
                {
                    // Deregister
                    pConfig.pSensor.DeregisterDataNotification();
                }
                catch
                {
                    // Deregistration failed, so the existing registration and the cached value are
                    // unchanged.
                    throw new OperationFailureException(Resources.FAILED_TO_SET_NOTIFY_THRESHOLD_EXISTING_VALUES_USED, Results.FAILED_TO_SET_NOTIFY_THRESHOLD_EXISTING_VALUES_USED);
                }

                // Re-register
                try
                {
                    pConfig.pSensor.RegisterDataNotification(notifyThreshold);

                    pBufferingParams.NotifyThreshold = notifyThreshold;
                }
                catch
                {
                    try
                    {
                        // The exception in finally is thrown whether or not ending the handler
                        // succeeds, so the caller always sees the no-notifications code.
                        pConfig.pSensor.EndAsyncDataHandler();
                    }
                    finally
                    {
                        throw new OperationFailureException(Resources.FAILED_TO_SET_NOTIFY_THRESHOLD_NO_NOTIFICATIONS, Results.FAILED_TO_SET_NOTIFY_THRESHOLD_NO_NOTIFICATIONS);
                    }
                }
            }
        }

        internal virtual void SetConfig()
        {
            // A size of 1 is the default and is not sent, so only a configured size is pushed
            // again.
            if (pBufferingParams.BufferSize != 1)
            {
                PInvokes.SetBufferSize(pConfig.pSensor.SensorHandle, pBufferingParams.BufferSize);
            }
        }

        internal void Dispose()
        {
            pBufferingParams = null;
            pConfig = null;
        }
    }
}
