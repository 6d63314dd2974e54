using System;
using System.Runtime.InteropServices;
using System.Reflection;


namespace Symbol.Sensor
{
	#region Version
    /// <summary>
    /// Version of the various components that make up Sensor. 
    /// <para>
    /// Each member of SensorVersion is a String, which provides the version number as a dotted set of numbers.
    /// </para>
    /// </summary>
    /// <example>
    /// string driverVersion = Device.Version.Driver;
    /// string serviceVersion = Device.Version.Service;
    /// string comboVersion = Device.Version.Driver + "\n" + Device.Version.Service;
    /// </example>
	public class Version
    {
        private string microVersion;
        private string firmwareVersion;
        private string vpVersion;
        private string driverVersion;
        private string apiVersion;
        private string serviceVersion;
        private string halVersion;
        private string assemblyVersion;


        /// <summary>
        /// Gets the micro-controller code component version
        /// </summary>
        public string Micro
        {
            get { return this.microVersion; }
        }
        
        /// <summary>
        /// Gets the firmware component version
        /// </summary>
        public string Firmware
        {
            get { return this.firmwareVersion; }
        }

        /// <summary>
        /// Gets the version processor version
        /// </summary>
        public string VP
        {
            get { return this.vpVersion; }
        }

        /// <summary>
        /// Gets the hardware abstraction layer version
        /// </summary>
        public string HAL
        {
            get { return this.halVersion; }
        }

        /// <summary>
        /// Gets the sensor driver component version
        /// </summary>
        public string Driver
        {
            get { return this.driverVersion; }
        } 

        /// <summary>
        /// Gets the sensor API component version
        /// </summary>
        public string API
        {
            get { return this.apiVersion; }
        }

        /// <summary>
        /// Gets the sensor service component version
        /// </summary>
        public string Service
        {
            get { return this.serviceVersion; }
        } 

        /// <summary>
        /// Gets the Symbol.Sensor mangaged assembly version
        /// </summary>
        public string Assembly
        {
            get { return this.assemblyVersion; }
        }
        #endregion

        /// <summary>
        /// All component versions are read once at construction. The properties return these cached
        /// strings, so later changes in the native layers are not seen.
        /// </summary>
        internal Version()
        {
            microVersion = GetVersion(SYSTEM_COMPONENT.MICRO).Version;
            firmwareVersion = GetVersion(SYSTEM_COMPONENT.FIRMWARE).Version;
            vpVersion = GetVersion(SYSTEM_COMPONENT.VP).Version;
            driverVersion = GetVersion(SYSTEM_COMPONENT.DRIVER).Version;
            apiVersion = GetVersion(SYSTEM_COMPONENT.API).Version;
            serviceVersion = GetVersion(SYSTEM_COMPONENT.SERVICE).Version;
            halVersion = GetVersion(SYSTEM_COMPONENT.HAL).Version;

            // The assembly version comes from managed metadata, not from the native GetVersion
            // call.
            System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName asmName = currentAssembly.GetName();
            assemblyVersion = asmName.Version.ToString(3);
        }


        #region Get Version
        private SensorVersion GetVersion(SYSTEM_COMPONENT component)
        {
            // Allocated and Used tell the native side how large the caller's struct is. Both start
            // at the full managed size.
            SensorVersion version = new SensorVersion();
            version.StructInfo.Allocated = (uint)Marshal.SizeOf(version); ;
            version.StructInfo.Used = version.StructInfo.Allocated;            
            PInvokes.GetVersion(component, ref version);
            
            // The native side reports through Used how much it filled. If it filled less than the
            // whole struct, the fields cannot be relied on, so they are zeroed and Version becomes
            // an empty string.
            if (version.StructInfo.Used < (uint)Marshal.SizeOf(version))
            {
                version.Build = 0;
                version.Major = 0;
                version.Minor = 0;
                version.Version = String.Empty;
            }
            return version;
        }
        #endregion
	}
	
}
