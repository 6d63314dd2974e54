/*
 * Records one tag sighting: the time, antenna index and channel, plus either an RSSI given
 * directly or I/Q samples from which phase and magnitude are derived. AccessStatus starts as
 * NOT_ATTEMPTED and, together with AccessData, can be set afterwards to attach an access result.
 */
using System;

namespace TelbeLix
{
    internal class TagReadEvent
    {
        DateTime timestamp_;
        byte antenna_;
        UInt16 channelNo_;
        Boolean hasRanging_;
        UInt16 RSSI_;
        Int16 i_;
        Int16 q_;
        Double phase_;
        Gen2AccessStatus accessStatus_ = Gen2AccessStatus.NOT_ATTEMPTED;
        byteList accessData_;

        public DateTime Timestamp
        {
            get { return timestamp_; }
        }
        public Byte Antenna
        {
            get { return antenna_; }
        }
        public Boolean HasRanging
        {
            get { return hasRanging_; }
        }
        public UInt16 ChannelNo
        {
            get { return channelNo_; }
        }
        public UInt16 RSSI
        {
            get { return RSSI_; }
        }
        public Int16 I
        {
            get { return i_; }
        }
        public Int16 Q
        {
            get { return q_; }
        }
        public Double Phase
        {
            get { return phase_; }
        }

        public Gen2AccessStatus AccessStatus
        {
            get { return accessStatus_; }
            set { accessStatus_ = value; }
        }
        public byteList AccessData
        {
            get { return accessData_; }
            set { accessData_ = value; }
        }
        public TagReadEvent(DateTime timestamp, byte antennaIndex)
        {
            timestamp_ = timestamp;
            antenna_ = antennaIndex;
        }

        public TagReadEvent(DateTime timestamp, byte antennaIndex, UInt16 channelNo, UInt16 RSSI)
        {
            timestamp_ = timestamp;
            antenna_ = antennaIndex;
            channelNo_ = channelNo;
            RSSI_ = RSSI;
        }

        public TagReadEvent(DateTime timestamp, byte antennaIndex, UInt16 channelNo, Int16 i, Int16 q)
        {
            // Only this constructor sets HasRanging.
            hasRanging_ = true;
            timestamp_ = timestamp;
            antenna_ = antennaIndex;
            channelNo_ = channelNo;
            i_ = i;
            q_ = q;
            // Atan2 returns a value from -π to π; negatives are shifted up to give 0 to 2π, so
            // i=0, q=-1 gives -π/2, which is stored as 3π/2.
            phase_ = Math.Atan2((Double)q, (Double)i);
            if (phase_ < 0.0)
            {
                phase_ += (2.0 * Math.PI);
            }
            // Here the RSSI is the I/Q magnitude truncated to an integer, so i=3, q=4 gives 5; the
            // squares are computed in int before the square root.
            RSSI_ = (UInt16)Math.Sqrt((Double)(q * q + i * i));
        }

        // after the fact we may need to associate an access result with this time
        private void addAccessResult(Gen2AccessStatus accessStatus, byteList accessData)
        {
            // Sets status and data together; the public properties can set the same two fields one
            // at a time.
            accessStatus_ = accessStatus;
            accessData_ = accessData;
        }
    }
}
