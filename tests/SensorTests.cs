/*
 * Runs the sensor API against text files written into a temporary StubDir. The constructor lists
 * three devices in sensors.txt, and each test creates its managers through Manager so that Dispose
 * can release them before the directory goes. The tests cover version and device listing, adding
 * and deleting sensors, enable modes, configuration, on-demand reads, buffered sampling and the
 * OnData and OnConfig events. Failures arrive as OperationFailureException, which Failure turns
 * into a Results code so a test can compare the exact error. Background results are awaited by
 * polling with Wait.Until.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Symbol.Sensor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own directory, sensor list
    /// and manager list.
    /// </summary>
    public class SensorTests : IDisposable
    {
        readonly StubDir dir = new StubDir();
        /// <summary>
        /// Holds every manager that Manager created, so Dispose can dispose each one even when a
        /// test fails partway.
        /// </summary>
        readonly List<SensorManager> managers = new List<SensorManager>();

        public SensorTests()
        {
            // Each line holds type, name, vendor, minimum, maximum and, on the first two lines, a
            // scale factor. The tests rely on line order: index 0 is the accelerometer, whose
            // -2000, 2000 and 1000 come back as DataBounds and ScaleFactor, and index 1 is the
            // thermometer with UID 2.
            dir.Write("sensors.txt", "ACCELEROMETER;Accelerometer;Maker;-2000;2000;1000\nTEMPERATURE;Thermometer;Maker;-40;85;10\nAMBIENT_LIGHT;Light;Maker;0;5000\n");
        }

        public void Dispose()
        {
            foreach (SensorManager m in managers)
                m.Dispose();
            dir.Dispose();
        }

        /// <summary>
        /// Each call gives a separate manager, so two sensors for one device can act as independent
        /// clients, such as the master and user in RaisesOnConfig.
        /// </summary>
        SensorManager Manager()
        {
            SensorManager m = new SensorManager();
            managers.Add(m);
            return m;
        }

        /// <summary>
        /// The mode is set before Enable because EnablesAndDisables shows that changing EnableMode
        /// on an enabled sensor fails with FAILED_TO_SET_ENABLE_MODE.
        /// </summary>
        Accelerometer Accelerometer(ENABLE_MODE mode = ENABLE_MODE.DEFAULT)
        {
            Accelerometer a = (Accelerometer)Manager().AddSensor(DEVICE_IDENTIFIER.ACCELEROMETER1);
            a.Config.EnableMode = mode;
            a.Enable();
            return a;
        }

        static Results Failure(Action a)
        {
            // Throws fails the test if nothing is thrown or if another exception type is thrown;
            // the Result is cast through int to compare as a Results value.
            return (Results)(int)Assert.Throws<OperationFailureException>(a).Result;
        }

        [Fact]
        public void ReportsVersionAndSupportedDevices()
        {
            // Written before the manager is created; HAL has no line in the file, and the test
            // expects an empty string for it.
            dir.Write("sensor_versions.txt", "api=1.2.3\ndriver=4.5.6\n");
            SensorManager m = Manager();
            Assert.Equal("1.2.3", m.Version.API);
            Assert.Equal("4.5.6", m.Version.Driver);
            Assert.Equal("", m.Version.HAL);
            Device[] d = m.SupportedDevices;
            Assert.Equal(3, d.Length);
            Assert.Equal(SENSOR_TYPE.ACCELEROMETER, d[0].SensorType);
            Assert.Equal("Accelerometer", d[0].Name);
            Assert.Equal("Maker", d[0].VendorName);
            Assert.Equal(DATA_UNIT.CELSIUS, d[1].UOM);
            Assert.Equal(2u, d[1].UID);
        }

        [Fact]
        public void AddsAndDeletesSensors()
        {
            SensorManager m = Manager();
            Sensor a = m.AddSensor(DEVICE_IDENTIFIER.ACCELEROMETER1);
            // AddSensor takes a Device from SupportedDevices as well as a DEVICE_IDENTIFIER.
            Sensor t = m.AddSensor(m.SupportedDevices[1]);
            Assert.IsType<Accelerometer>(a);
            Assert.IsType<Temperature>(t);
            // HUMIDITY1 has no line in sensors.txt, so adding it fails with SENSOR_NOT_FOUND.
            Assert.Equal(Results.SENSOR_NOT_FOUND, Failure(() => m.AddSensor(DEVICE_IDENTIFIER.HUMIDITY1)));
            m.DeleteSensor(a);
            Assert.Equal(new[] { t }, m.AddedSensors);
            // Once deleted, the sensor is unknown to the manager (INVALID_OBJECT), and the object
            // itself throws ObjectDisposedException on use.
            Assert.Equal(Results.INVALID_OBJECT, Failure(() => m.DeleteSensor(a)));
            Assert.Throws<ObjectDisposedException>(() => a.IsEnabled);
            m.DeleteAllSensors();
            Assert.Empty(m.AddedSensors);
        }

        [Fact]
        public void EnablesAndDisables()
        {
            Accelerometer a = Accelerometer(ENABLE_MODE.MASTER);
            Assert.True(a.IsEnabled);
            Assert.Equal(Results.ALREADY_ENABLED, Failure(() => a.Enable()));
            Assert.Equal(Results.FAILED_TO_SET_ENABLE_MODE, Failure(() => a.Config.EnableMode = ENABLE_MODE.DEFAULT));
            // Only one master may be enabled across managers; after this one is disabled, a new
            // master is accepted.
            Assert.Equal(Results.E_SENSOR_MASTER_ALREADY_USED, Failure(() => Accelerometer(ENABLE_MODE.MASTER)));
            a.Disable();
            Assert.False(a.IsEnabled);
            Assert.Equal(Results.ALREADY_DISABLED, Failure(() => a.Disable()));
            Assert.Equal(Results.NOT_ENABLED, Failure(() => a.GetSensorData()));
            Assert.True(Accelerometer(ENABLE_MODE.MASTER).IsEnabled);
        }

        [Fact]
        public void SetsAndReadsConfig()
        {
            Accelerometer a = Accelerometer();
            a.Config.Buffering.Set(new BufferingParams(8, 4));
            BufferingParams b = a.Config.Buffering.Get();
            Assert.Equal(8u, b.BufferSize);
            Assert.Equal(4u, b.NotifyThreshold);
            // A buffer size of 2 below the notify threshold of 4 is refused.
            Assert.Equal(Results.BUFFER_SIZE_SMALLER_THAN_NOTIFY_THRESHOLD, Failure(() => a.Config.Buffering.Set(new BufferingParams(2, 4))));
            Assert.Equal(-2000, a.Config.DataBounds.Get().Min);
            Assert.Equal(2000, a.Config.DataBounds.Get().Max);
            Assert.Equal(1000, a.Config.ScaleFactor);
            a.Config.SampleRate = SAMPLE_RATE.RATE_50_HZ;
            a.Config.Range = 4;
            Assert.Equal(SAMPLE_RATE.RATE_50_HZ, a.Config.SampleRate);
            Assert.Equal(4, a.Config.Range);
            // The raw rate value 3 is refused with E_SENSOR_INVALID_PARAMETER.
            Assert.Equal(Results.E_SENSOR_INVALID_PARAMETER, Failure(() => a.Config.SampleRate = (SAMPLE_RATE)3));

            AmbientLight l = (AmbientLight)Manager().AddSensor(DEVICE_IDENTIFIER.AMBIENT_LIGHT1);
            l.Enable();
            l.Config.Threshold.Set(new ThresholdParams(100, 900));
            Assert.Equal(100, l.Config.Threshold.Get().Low);
            Assert.Equal(900, l.Config.Threshold.Get().High);
            // A low bound of 950 above the high bound of 920 is refused.
            Assert.Equal(Results.E_SENSOR_INVALID_PARAMETER, Failure(() => l.Config.Threshold.Set(new ThresholdParams(950, 920))));
        }

        [Fact]
        public void GetsSensorData()
        {
            Accelerometer a = Accelerometer();
            // With no sensor1.txt present yet, the read fails with OPERATION_FAILED.
            Assert.Equal(Results.OPERATION_FAILED, Failure(() => a.GetSensorData()));
            // The accelerometer (UID 1) reads sensor1.txt, one X Y Z line per sample; the first
            // item returned holds the last line, 4 5 -6.
            dir.Write("sensor1.txt", "1 2 3\n4 5 -6\n");
            SensorDataCollection c = a.GetSensorData();
            Assert.Equal(Results.SUCCESS, c.Result);
            AccelerometerData d = (AccelerometerData)c.GetFirst;
            Assert.Equal(new[] { 4, 5, -6 }, new[] { d.X, d.Y, d.Z });
        }

        [Fact]
        public void SamplesIntoTheBuffer()
        {
            // The thermometer (UID 2) reads sensor2.txt, one value per line.
            dir.Write("sensor2.txt", "21\n22\n23\n");
            Temperature t = (Temperature)Manager().AddSensor(DEVICE_IDENTIFIER.TEMPERATURE1);
            t.Enable();
            t.Config.Buffering.Set(new BufferingParams(8, 8));
            t.Config.SampleRate = SAMPLE_RATE.RATE_100_HZ;
            Assert.Equal(Results.SUCCESS, t.StartSampling());
            // Sampling runs in the background, so the test polls for three samples and stops
            // sampling before reading, which keeps the count from changing.
            Assert.True(Wait.Until(() => t.GetBufferDataCount() >= 3));
            Assert.Equal(Results.SUCCESS, t.StopSampling());
            SensorDataCollection c = t.GetBufferData(3);
            Assert.Equal(new[] { 21, 22, 23 }, c.Cast<TemperatureData>().Select(x => x.Value));
            Assert.Equal(Results.SUCCESS, t.ClearBuffer());
            Assert.Equal(0u, t.GetBufferDataCount());
        }

        [Fact]
        public void RaisesOnData()
        {
            dir.Write("sensor1.txt", "1 0 0\n2 0 0\n3 0 0\n");
            Accelerometer a = Accelerometer();
            // With a buffer of 4 and a notify threshold of 2, OnData fires once two samples are
            // buffered, so the first collection holds X values 1 and 2.
            a.Config.Buffering.Set(new BufferingParams(4, 2));
            a.Config.SampleRate = SAMPLE_RATE.RATE_100_HZ;
            List<SensorDataCollection> got = new List<SensorDataCollection>();
            // The handler runs off the test thread, so the list is locked on both sides.
            a.OnData += c => { lock (got) got.Add(c); };
            a.StartSampling();
            Assert.True(Wait.Until(() => { lock (got) return got.Count >= 1; }));
            a.StopSampling();
            SensorDataCollection first = got[0];
            Assert.Equal(2, first.Length);
            Assert.Equal(new[] { 1, 2 }, first.Cast<AccelerometerData>().Select(x => x.X));
        }

        [Fact]
        public void RaisesOnConfig()
        {
            Accelerometer master = Accelerometer(ENABLE_MODE.MASTER);
            Accelerometer user = Accelerometer();
            List<ConfigData> got = new List<ConfigData>();
            user.OnConfig += c => { lock (got) got.Add(c); };
            // Each Range change by the master reaches the user as one OnConfig event, in order,
            // and updates the user's Range.
            master.Config.Range = 8;
            master.Config.Range = 6;
            Assert.True(Wait.Until(() => { lock (got) return got.Count == 2; }));
            Assert.Equal(CONFIG_TYPE.RANGE, got[0].ConfigType);
            Assert.Equal(new[] { 8, 6 }, got.Select(c => c.ConfigValue));
            Assert.Equal(6, user.Config.Range);
            // Here, with a master enabled, the user's Range write is refused, although
            // SetsAndReadsConfig set Range on a default-mode sensor when no master was present.
            Assert.Equal(Results.E_SENSOR_SETTING_PARAMS, Failure(() => user.Config.Range = 2));
        }
    }
}
