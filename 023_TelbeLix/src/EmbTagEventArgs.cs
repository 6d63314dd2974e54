using System;

namespace TelbeLix
{
    //
    // Event to be sent through the notification queue 
    //  when a tag is read.
    //
    internal class EmbTagEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the read tag through the notification queue; the tag is held as given, not
        /// copied.
        /// </summary>
        public EmbTagEventArgs(RFIDTag tag)
        {
            mTag = tag;
        }
        // The tag object
        private RFIDTag mTag;
        /// <summary>
        /// Tag that is read.
        /// </summary>
        public RFIDTag Tag
        {
            get { return mTag; }
        }
    }

}
