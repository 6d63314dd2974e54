using System;
using System.Collections;

namespace TelbeLix
{
    /// <summary>
    /// Strongly-typed colletion of Gen2SelectRecordParameters instances that act as a list of select records.
    /// </summary>
    internal class SelectList : CollectionBase
    {
        /// <summary>
        /// When set is a default select record as a part of inventory operation
        /// </summary>
        public bool DefaultRecordOnly;

        /// <summary>
        /// Provides access to the Gen2SelectRecordParameters objects by index.
        /// </summary>
        public Gen2SelectRecordParameters this[int Index]
        {
            // Going through List keeps CollectionBase validation in play; an index outside
            // 0..Count-1 throws ArgumentOutOfRangeException.
            get { return (Gen2SelectRecordParameters)List[Index]; }
            set { List[Index] = value; }
        }

        /// <summary>
        /// Adds an Gen2SelectRecordParameters instance to the instance of this collection.
        /// </summary>
        /// <param name="aFrame">The select record to append to the list.</param>
        /// <returns>The index wthin SelectList where the new 
        /// Gen2SelectRecordParameters was appended.</returns>
        public int Add(Gen2SelectRecordParameters aFrame)
        {
            // CollectionBase rejects a null record with ArgumentNullException, and the returned
            // index equals the previous Count.
            return List.Add(aFrame);
        }

        /// <summary>
        /// Returns the index request Gen2SelectRecordParameters for the param provided
        /// </summary>
        /// <param name="aFrame">aFrame The requested select record to the index for.</param>
        /// <returns>The index within the SelectList where the requested 
        /// Gen2SelectRecordParameters was located.</returns>
        public int IndexOf(Gen2SelectRecordParameters aFrame)
        {
            // Matching uses Equals and gives -1 when the record is absent.
            return List.IndexOf(aFrame);
        }

        /// <summary>
        /// Inserts a new instance of Gen2SelectRecordParameters that at the index specified.
        /// </summary>
        /// <param name="Index">Requested index to set the selecrt record to.</param>
        /// <param name="aFrame">The select record to add at the requested index</param>
        public void Insert(int Index, Gen2SelectRecordParameters aFrame)
        {
            // Index may equal Count to append; anything beyond throws ArgumentOutOfRangeException,
            // and later records shift up one place.
            List.Insert(Index, aFrame);
        }

        /// <summary>
        /// Removes the instance of Gen2SelectRecordParameters passed from the list.
        /// </summary>
        /// <param name="aFrame">The selelct record to remove from the list.</param>
        public void Remove(Gen2SelectRecordParameters aFrame)
        {
            // CollectionBase throws ArgumentException when the record is not in the list, so
            // absence is not silently ignored.
            List.Remove(aFrame);
        }

        /// <summary>
        /// Checks to see if the SelectList contains the instance of Gen2SelectRecordParameters passed as a reference.
        /// </summary>
        /// <param name="aFrame">A select record to check for existence in the list</param>
        /// <returns>Returns true if the select record exists inthe current instance of SelectList.</returns>
        public bool Contains(Gen2SelectRecordParameters aFrame)
        {
            // Uses the same Equals matching as IndexOf.
            return List.Contains(aFrame);
        }
    }

}
