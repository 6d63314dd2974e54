/*
 * Turns a batch of raw samples from one sensor into typed SensorData objects, alongside the
 * handle, sensor type, drop count and result code. The constructor stores the metadata and then
 * converts the samples, and a conversion error changes Result to OPERATION_FAILED. Callers can
 * enumerate the items, count them or take the first one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Symbol.Sensor
{
    public class SensorDataCollection : IEnumerable<SensorData>
    {
		private List<SensorData> items;
		private IntPtr ipSensorHandle = IntPtr.Zero;
		private SENSOR_TYPE sensorType;
		/// <summary>
		/// The drop count is passed through as given and is not checked against the items.
		/// </summary>
		private UInt32 dropcount;
		private Results result;
		public IntPtr SensorHandle
		{
			get { return ipSensorHandle; }
		}  
		public SENSOR_TYPE SensorType
		{
			get { return sensorType; }
		}
		public UInt32 DropCount
		{
			get { return dropcount; }
		}
		/// <summary>
		/// Counts the converted items, which can be fewer than the itemCount supplied, or zero.
		/// </summary>
		public int Length
        {
            get { return items.Count; }
        }
        /// <summary>
        /// Returns null rather than throwing when the collection is empty.
        /// </summary>
        public SensorData GetFirst
        {
            get {
				if (items.Count > 0) {
					return items[0];
				}
                return null;
            }
        }
		public Results Result
		{
			get { return result; }
		}

		internal SensorDataCollection(IntPtr handle, SENSOR_TYPE sensType, SensorDataGeneric[] sensorDataList, UInt32 itemCount, UInt32 dropCount, UInt32 resultValue)
		{
			ipSensorHandle = handle;
			sensorType = sensType;
			dropcount = dropCount;
			result = (Results)resultValue;
			items = new List<SensorData>();

			try {
				TransformData(sensorDataList, itemCount);
			} catch {
				result = Results.OPERATION_FAILED;
			}
		}
        /// <summary>
        /// The iterator runs over the internal list, which is not changed after construction.
        /// </summary>
        public IEnumerator<SensorData> GetEnumerator()
        {
            foreach (SensorData item in items)
            {
                yield return item;
            }
        }

        System.Collections.Generic.IEnumerator<SensorData> IEnumerable<SensorData>.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        private void TransformData(SensorDataGeneric[] sensorDataList, UInt32 itemCount)
        {
			// Nothing is converted when the native result is not SUCCESS or the array holds fewer
			// entries than itemCount. Example: an array of 3 with itemCount 5 gives an empty
			// collection and keeps the original result.
			if ((result != Results.SUCCESS) || (sensorDataList.Length < itemCount)) {
				return;
			}
			// A sensor type without a case here gives an empty collection with the result
			// unchanged.
			switch (sensorType) {
				case SENSOR_TYPE.ACCELEROMETER:
					// Only the first itemCount entries are used; any extra entries in the array
					// are ignored.
					for(int i = 0; i < itemCount; i++) {
						items.Add((SensorData) new AccelerometerData(sensorDataList[i]));
					}
					break;
				case SENSOR_TYPE.ORIENTATION:
					for(int i = 0; i < itemCount; i++) {
						items.Add((SensorData) new OrientationData(sensorDataList[i]));
					}
					break;
				case SENSOR_TYPE.TILT_ANGLE:
					for(int i = 0; i < itemCount; i++) {
						items.Add((SensorData) new TiltAngleData(sensorDataList[i]));
					}
					break;
				case SENSOR_TYPE.MOTION:
					for(int i = 0; i < itemCount; i++) {
						items.Add((SensorData) new MotionData(sensorDataList[i]));
					}
					break;
				case SENSOR_TYPE.ECOMPASS:
					for(int i = 0; i < itemCount; i++) {
						items.Add((SensorData) new ECompassData(sensorDataList[i]));
					}
					break;
				case SENSOR_TYPE.AMBIENT_LIGHT:
					for(int i = 0; i < itemCount; i++) {
						items.Add((SensorData) new AmbientLightData(sensorDataList[i]));
					}
					break;
				case SENSOR_TYPE.PROXIMITY:
					for(int i = 0; i < itemCount; i++) {
						items.Add((SensorData) new ProximityData(sensorDataList[i]));
					}
					break;
				case SENSOR_TYPE.TEMPERATURE:
					for(int i = 0; i < itemCount; i++) {
						items.Add((SensorData) new TemperatureData(sensorDataList[i]));
					}
					break;
				case SENSOR_TYPE.HUMIDITY:
					for(int i = 0; i < itemCount; i++) {
						items.Add((SensorData) new HumidityData(sensorDataList[i]));
					}
					break;
			}
        }

    }
}
