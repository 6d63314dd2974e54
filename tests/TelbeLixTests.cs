using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelbeLix;
using TelbeLixReaders;
using Xunit;

namespace Tests
{
    public class TelbeLixTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        private readonly List<IDisposable> readers = new List<IDisposable>();

        public void Dispose()
        {
            ReaderFactory.DeleteAllReaders();
            foreach (IDisposable r in readers)
                r.Dispose();
            dir.Dispose();
        }

        private string Tags { get { return File.ReadAllText(Path.Combine(dir.Path, "tags.txt")); } }

        private IRFIDReader Rd5000(string name)
        {
            Rd5000Reader device = new Rd5000Reader();
            readers.Add(device);
            string config = "<ReaderConfig><EthernetSettings><IPAddress>127.0.0.1</IPAddress><TcpPort>" + device.Port +
                            "</TcpPort></EthernetSettings></ReaderConfig>";
            return UiThread.Run(() => ReaderFactory.CreateReader(name, ReaderModel.RD5000, config));
        }

        private static string Hex(byte[] b)
        {
            return BitConverter.ToString(b).Replace("-", "");
        }

        [Fact]
        public void Rd5000ConnectsWithReaderConfig()
        {
            IRFIDReader reader = Rd5000("rd-connect");
            Assert.Equal(ReaderStatus.ONLINE, reader.ReaderStatus);
            Assert.Equal(ReaderModel.RD5000, reader.Model);
            Assert.Equal("127.0.0.1", reader.IpAddress);
        }

        [Fact]
        public void Rd5000GetTagsReportsTheTagsInTheField()
        {
            dir.Write("tags.txt", "300833B2DDD9014000000001 ant=1\n300833B2DDD9014000000002 ant=2\n");
            IRFIDReader reader = Rd5000("rd-tags");
            IRFIDTag[] tags = reader.GetTags();
            Assert.Equal(new[] { "300833B2DDD9014000000001", "300833B2DDD9014000000002" }, tags.Select(t => Hex(t.TagID)).ToArray());
            Assert.Equal("Antenna2", tags[1].AntennaName);
            Assert.Equal(TagType.EPCClass1_GEN2, tags[0].TagType);
        }
    }
}
