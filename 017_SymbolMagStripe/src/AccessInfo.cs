/*
 * Two marshalling layouts made only of string slots, one for device find data with four entries
 * and one for version data with three. Each class passes zero uint slots and a sized object array
 * to the Accessable base, and its constructor fills every slot with an empty StringObject of
 * length 260. Static accessors pick a slot by the index they are built with. Count reports the
 * string count, and MarshalSize gives the fixed buffer size.
 */
using System;
using Symbol.Marshaller;

namespace Symbol.MagStripe
{
    #region Device

    /// <summary>
    /// Array of Marshalling Objects for the device find information
    /// </summary>
    internal class AccessFindInfo : Accessable
    {
        /// <summary>
        /// Indexes 0 to 3 match the order the constructor fills Objects, so a new field needs its
        /// own slot and a larger StringCount.
        /// </summary>
        public static StringObjectAccessor deviceName = new StringObjectAccessor(0);
        public static StringObjectAccessor portName = new StringObjectAccessor(1);
        public static StringObjectAccessor friendlyName = new StringObjectAccessor(2);
        public static StringObjectAccessor registryName = new StringObjectAccessor(3);

        /// <summary>
        /// Count equals StringCount alone because UintCount is zero.
        /// </summary>
        public override int Count
        {
            get
            {
                return StringCount;
            }
        }
        private static int UintCount
        {
            get
            {
                return 0;
            }
        }
        private static int StringCount
        {
            get
            {
                return 4;
            }
        }

        public override int MarshalSize
        {
            get
            {
                return 0x1000;
            }
        }

        /// <summary>
        /// The base gets zero uint slots and a four-element array, which stays null until the lines
        /// below fill it.
        /// </summary>
        public AccessFindInfo()
            : base(UintCount, new object[StringCount])
        {
            ((object[])Objects)[0] = new StringObject("", 260, false);
            ((object[])Objects)[1] = new StringObject("", 260, false);
            ((object[])Objects)[2] = new StringObject("", 260, false);
            ((object[])Objects)[3] = new StringObject("", 260, false);
        }
    }

    #endregion

    #region Versions

    /// <summary>
    /// Array of Marshalling Objects for the version information
    /// </summary>
    internal class AccessVersionInfo : Accessable
    {
        /// <summary>
        /// Indexes 0 to 2 match the three slots filled in the constructor below.
        /// </summary>
        public static StringObjectAccessor dllVersion = new StringObjectAccessor(0);
        public static StringObjectAccessor fwVersion = new StringObjectAccessor(1);
        public static StringObjectAccessor apiVersion = new StringObjectAccessor(2);

        public override int Count
        {
            get
            {
                return StringCount;
            }
        }
        private static int UintCount
        {
            get
            {
                return 0;
            }
        }
        private static int StringCount
        {
            get
            {
                return 3;
            }
        }
        public override int MarshalSize
        {
            get
            {
                // 0x800 is 2048, half the 0x1000 used for find data.
                return 0x800;
            }
        }

        public AccessVersionInfo()
            : base(UintCount, new object[StringCount])
        {
            ((object[])Objects)[0] = new StringObject("", 260, false);
            ((object[])Objects)[1] = new StringObject("", 260, false);
            ((object[])Objects)[2] = new StringObject("", 260, false);
        }
    }

    #endregion
}
