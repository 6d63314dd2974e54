using System;
using System.Collections.Generic;

namespace TelbeLix
{
    /// <summary>
    /// Distance of a tag from the antenna, worked out from the phase of its replies.
    /// </summary>
    public class Range
    {
        private double distance_;

        internal Range(double distance)
        {
            distance_ = distance;
        }

        /// <summary>Distance in metres.</summary>
        public double Distance
        {
            get { return distance_; }
        }
    }

    /// <summary>
    /// Estimates a tag's range from phase readings on different channels: the phase of a backscattered
    /// reply turns by 4 pi d f / c, so two readings give d = c * dPhase / (4 pi * dFrequency).
    /// </summary>
    internal class RangeCalculator
    {
        public static readonly RangeCalculator Instance = new RangeCalculator();

        /// <summary>Channel spacing of the module's 50 hopping channels.</summary>
        private const double ChannelSpacingHz = 500e3;
        private const double SpeedOfLight = 299792458.0;

        private Dictionary<string, TagReadEvent> lastObservation_ = new Dictionary<string, TagReadEvent>();

        /// <summary>
        /// Records a ranging observation of a tag and returns the range from it and the tag's previous one
        /// on another channel, or null until there is such a pair.
        /// </summary>
        public Range addObservation(string tagID, TagReadEvent tagEvent)
        {
            lock (lastObservation_)
            {
                TagReadEvent previous;
                Range range = null;
                if (lastObservation_.TryGetValue(tagID, out previous) && previous.ChannelNo != tagEvent.ChannelNo)
                {
                    double dPhase = tagEvent.Phase - previous.Phase;
                    double dFrequency = ((int)tagEvent.ChannelNo - (int)previous.ChannelNo) * ChannelSpacingHz;
                    double distance = SpeedOfLight * dPhase / (4.0 * Math.PI * dFrequency);
                    if (distance < 0.0)
                    {
                        distance += SpeedOfLight / (2.0 * Math.Abs(dFrequency));
                    }
                    range = new Range(distance);
                }
                lastObservation_[tagID] = tagEvent;
                return range;
            }
        }
    }
}
