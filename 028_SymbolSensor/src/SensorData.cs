/*
 * Wraps one raw SensorDataGeneric sample in a type per sensor. Most properties read through to the
 * stored sample on each access. Orientation and motion samples are decoded once in their
 * constructors: orientation into a single enum value, and motion bits into a list of DEVICE_MOTION
 * values. SensorDataCollection chooses which wrapper to build from the sensor type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Symbol.Sensor
{
    public class SensorData
    {
        /// <summary>
        /// The raw sample is stored and shared by every property of the subclasses.
        /// </summary>
        internal SensorDataGeneric sensorDataGeneric;

        internal SensorData(SensorDataGeneric data)
        {
            sensorDataGeneric = data;
        }
        
        public UInt32 TimeStamp
        {
            get { return sensorDataGeneric.TimeStamp; }
        }
    }

    public class AccelerometerData : SensorData
    {
        internal AccelerometerData(SensorDataGeneric data) : base(data) { }
    
        /// <summary>
        /// X, Y and Z come from the vector part of the sample, whatever its declared data type.
        /// </summary>
        public Int32 X
        {
            get { return sensorDataGeneric.VectorData.X; }
        }
        public Int32 Y
        {
            get { return sensorDataGeneric.VectorData.Y; }
        }
        public Int32 Z
        {
            get { return sensorDataGeneric.VectorData.Z; }
        }
    }

    public class OrientationData : SensorData
    {
        private DEVICE_ORIENTATION orientationValue = DEVICE_ORIENTATION.UNDEFINED;

        internal OrientationData(SensorDataGeneric data) : base(data)
        {
            ParseOrientation();
        }

        /// <summary>
        /// Stays UNDEFINED when the sample is not SCALAR, because the parse is skipped.
        /// </summary>
        public DEVICE_ORIENTATION Value
        {
            get { return orientationValue; }
        }

        private void ParseOrientation()
        {
            if (sensorDataGeneric.Type == DATA_TYPE.SCALAR) {
                // Casts the scalar directly, without checking that it is a defined
                // DEVICE_ORIENTATION.
                orientationValue = (DEVICE_ORIENTATION)sensorDataGeneric.ScalarData.Value;
            }
        }
    }

    public class TiltAngleData : SensorData
    {
        internal TiltAngleData(SensorDataGeneric data) : base(data) { }

        /// <summary>
        /// As with the accelerometer, the axes read the vector part of the sample.
        /// </summary>
        public Int32 X
        {
            get { return sensorDataGeneric.VectorData.X; }
        }
        public Int32 Y
        {
            get { return sensorDataGeneric.VectorData.Y; }
        }
        public Int32 Z
        {
            get { return sensorDataGeneric.VectorData.Z; }
        }
    }

    public class MotionData : SensorData
    {
        private List<DEVICE_MOTION> motionValues = new List<DEVICE_MOTION>();

        internal MotionData(SensorDataGeneric data) : base(data)
        {
            ParseMotion();
        }

        /// <summary>
        /// Returns a new array on each call, so callers cannot change the parsed list.
        /// </summary>
        public DEVICE_MOTION[] Values
        {
            get { return motionValues.ToArray(); }
        }

        /// <summary>
        /// Looks up motionType with a binary search over the parsed values and returns true when
        /// the search gives a non-negative index.
        /// </summary>
        public bool Contains(DEVICE_MOTION motionType)
        {
            if (0 <= motionValues.BinarySearch(motionType)) {
                return true;
            }
            return false;
        }

        private void ParseMotion()
        {
            // Non-scalar samples leave the list empty, so Values returns an empty array and
            // UNDEFINED is not added.
            if (sensorDataGeneric.Type == DATA_TYPE.SCALAR) {
                // Example: a scalar 0x00C0 has both bits set and yields HIGH_MOTION then FREEFALL.
                // A scalar of 0 sets neither bit and yields the single value UNDEFINED.
                if ((sensorDataGeneric.ScalarData.Value & 0x0040) == 0x0040) {
                    motionValues.Add(DEVICE_MOTION.HIGH_MOTION);
                }
                if ((sensorDataGeneric.ScalarData.Value & 0x0080) == 0x0080) {
                    motionValues.Add(DEVICE_MOTION.FREEFALL);
                }
                if (motionValues.Count == 0) {
                    motionValues.Add(DEVICE_MOTION.UNDEFINED);
                }
            }
            motionValues.TrimExcess();
        }
    }

    public class ECompassData : SensorData
    {
        internal ECompassData(SensorDataGeneric data) : base(data) { }
        
        /// <summary>
        /// The remaining wrappers expose the scalar part of the sample unchanged.
        /// </summary>
        public Int32 Value
        {
            get { return sensorDataGeneric.ScalarData.Value; }
        }
    }

    public class AmbientLightData : SensorData
    {
        internal AmbientLightData(SensorDataGeneric data) : base(data) { }

        public Int32 Value
        {
            get { return sensorDataGeneric.ScalarData.Value; }
        }
    }

    public class ProximityData : SensorData
    {
        internal ProximityData(SensorDataGeneric data) : base(data) { }

        public Int32 Value
        {
            get { return sensorDataGeneric.ScalarData.Value; }
        }
    }

    public class TemperatureData : SensorData
    {
        internal TemperatureData(SensorDataGeneric data) : base(data) { }

        public Int32 Value
        {
            get { return sensorDataGeneric.ScalarData.Value; }
        }
    }

    public class HumidityData : SensorData
    {
        internal HumidityData(SensorDataGeneric data) : base(data) { }

        public Int32 Value
        {
            get { return sensorDataGeneric.ScalarData.Value; }
        }
    }
}
