namespace TelbeLix
{
    /// <summary>
    /// The read points of an XR reader as its edit page lists them: at most 8, each with its port, class and name.
    /// portmode is 0 with 4 ports (single port antennas), else 1.
    /// </summary>
    internal class ReadPointInfo
    {
        public struct ReadPoint
        {
            public int port;
            public string clss;
            public string name;
        }

        public int maxports;
        public int portmode;
        public ReadPoint[] rp = new ReadPoint[8];
    }
}
