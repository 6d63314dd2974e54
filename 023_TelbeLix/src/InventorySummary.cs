using System;

namespace TelbeLix
{
    /// <summary>
    /// Helper class to decode the output from SendMprMessage for RPTINVARGUS
    /// </summary>
    class InventorySummary
    {
        private byteList data;

        // The antenna channels in the MAR->RFID Radio (but not in the reader)
        // are enumerated internally in the radio differently than in our Antenna configurations
        // The 0-indexable one below has an entry for every antenna numbers (1-based) in our protocol
        // For example, on a 4-antenna reader.. our protocol mandates that you refer to the
        // channels as 1, 2, 3, and 4.  The 0-based antenna channels below map from that
        // convenient one to something else, based on the reader type.
        // So, if calling SendMprMessage directly, callers should use the native antenna numberings
        // specified here.
        //                                0, 1, 2, 3, 4, ...
        private static ushort[] channelNumber = { 24, 47, 38, 43, 23, 42, 48, 27, 20, 5, 29, 11, 8, 37, 1, 3, 31, 26, 19, 2, 7, 14, 28, 10, 33, 6, 44, 16, 13, 15, 12, 45, 25, 4, 22, 50, 32, 49, 17, 9, 18, 35, 41, 46, 39, 21, 30, 40, 34, 36 };

        /// <summary>
        /// Translate from the MAR channel to our 1-based channel numbers
        /// </summary>
        /// <param name="Channel">The channel number handed to us by the
        /// MAR layers</param>
        /// <returns>The channel number it represents in our protocol</returns>
        private static ushort channelLookup(ushort Channel)
        {
            // Raw channels 0-49 index the 50-entry table, whose entries are the 1-based
            // result. Values of 50 or more throw.
            return InventorySummary.channelNumber[Channel];
        }


        /// <summary>
        /// Constructor for the helper object
        /// </summary>
        /// <param name="frame">An MPRFrame that represents the result of an SendMPRMessage
        /// Inventory with RPTINVARGUS performed</param>
        public InventorySummary(MPRFrame frame)
        {
            // Payload layout read by the properties: six 16-bit counters at byte offsets 0-11,
            // then an optional channel at bytes 12-13. A payload shorter than 12 bytes makes the
            // counters throw. ChannelNo reads bytes 12 and 13, so use it only when
            // ExtendedDataAvailable is true.
            this.data = frame.Payload;

        }


        /// <summary>
        /// Tags found during the operation
        /// </summary>
        public ushort TagCount { get { return Helpers.b2us(this.data[0], this.data[1]); } }

        /// <summary>
        /// RF slots needed to complete the operation
        /// </summary>
        public ushort SlotCount { get { return Helpers.b2us(this.data[2], this.data[3]); } }

        /// <summary>
        /// Tags with faulty IDs read during the operations
        /// </summary>
        public ushort IDCRCErrors { get { return Helpers.b2us(this.data[4], this.data[5]); } }

        /// <summary>
        /// Tag responses with faulty CRC (unable to read EPC,
        /// write protected tags read elsewhere, etc.)
        /// </summary>
        public ushort ResponseCRCErrors { get { return Helpers.b2us(this.data[6], this.data[7]); } }

        /// <summary>
        /// Total collisions the system encountered (will be slots that required more
        /// than 1 attempt to read the tag)
        /// </summary>
        public ushort Collisions { get { return Helpers.b2us(this.data[8], this.data[9]); } }

        /// <summary>
        /// Rounds the scan itself took (different from slots above)
        /// </summary>
        public ushort Rounds { get { return Helpers.b2us(this.data[10], this.data[11]); } }

        /// <summary>
        /// Indicates whether the frame contains additional results data
        /// </summary>
        public Boolean ExtendedDataAvailable { get { return this.data.Count > 12; } }


        /// <summary>
        /// If the ExtendedDataAvailable flag is hit, this holds the last
        /// channel used for operation.
        /// </summary>
        public ushort ChannelNo { get { return InventorySummary.channelLookup(Helpers.b2us(this.data[12], this.data[13])); } }

    }
}
