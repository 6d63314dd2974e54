/*
 * Keeps MPRFrame objects in insertion order by forwarding each call to the inner list that
 * CollectionBase provides, casting back to MPRFrame when reading by index.
 */
using System;
using System.Collections.Generic;

namespace TelbeLix
{
    class MPRFrameList:System.Collections.CollectionBase
    {
                public MPRFrame this[int Index]
        {
            get { return (MPRFrame)this.List[Index]; }
            set { this.List[Index] = value; }
        }

        public int Add( MPRFrame aFrame )
        {
            // Returns the zero-based index where the frame was appended, which equals the count
            // before the call.
            return this.List.Add( aFrame );
        }

        public int IndexOf( MPRFrame aFrame )
        {
            return this.List.IndexOf( aFrame );
        }

        public void Insert( int Index, MPRFrame aFrame )
        {
            // Index may equal Count to append; later frames shift up by one.
            this.List.Insert( Index, aFrame );
        }

        public void Remove( MPRFrame aFrame )
        {
            this.List.Remove( aFrame );
        }

        public bool Contains( MPRFrame aFrame )
        {
            return this.List.Contains( aFrame );
        }
    }
}
