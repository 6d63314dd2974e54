using System;
using System.Collections.Generic;
using System.Threading;
using Symbol;
using Symbol.Marshaller;
using Xunit;

namespace Tests
{
    public class CoreTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();

        public void Dispose()
        {
            dir.Dispose();
        }

        [Fact]
        public void Probe()
        {
            dir.Registry("[HKEY_LOCAL_MACHINE\\Software\\Symbol\\Barcode\\Settings]\n\"Simulation\"=\"Always\"\n");
            Assert.Equal(Win32.SimulationFlagType.Always, Win32.GetSimulationFlag("\\Software\\Symbol\\Barcode\\Settings"));
            Assert.Equal("PocketPC", Win32.PlatformType);
        }
    }
}
