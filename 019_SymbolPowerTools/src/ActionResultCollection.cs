using System.Collections.Generic;
using System.Collections;

namespace Symbol.PowerTools
{
    /// <summary>
    /// Results of the last registered action.
    /// </summary>
    public class ActionResultCollection : IEnumerable<ActionResult>
    {
        /// <summary>
        /// Filled only through the internal Add, so callers can read the results but cannot change
        /// them.
        /// </summary>
        private List<ActionResult> _items;

        /// <summary>
        /// Starts empty, so Length is 0 until the library adds a result.
        /// </summary>
        internal ActionResultCollection() { _items = new List<ActionResult>(); }

        /// <summary>
        /// Gets the number of elements actually contained in the <see cref="ActionResultCollection"/>.
        /// </summary>
        public int Length
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Returns the <see cref="IEnumerator"/> over the items in the <see cref="ActionResultCollection"/>.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<ActionResult> GetEnumerator() {
            // Yields from the live list, so an Add made during enumeration makes List throw on the
            // next step.
            foreach (ActionResult actionResult in _items) {
                yield return actionResult;
            }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// Returns an ActionResult at index 0.
        /// </summary>
        public ActionResult GetFirst 
        {
            // Throws ArgumentOutOfRangeException when the collection is empty; check Length first.
            get { return _items[0]; }
        }

        /// <summary>
        /// Returns the current ActionReult based on the enumerator.
        /// </summary>
        public ActionResult Current 
        {
            get { IEnumerator<ActionResult> e = GetEnumerator(); return e.MoveNext() ? e.Current : default(ActionResult); }
        }

        /// <summary>
        /// Keeps arrival order, so GetFirst returns the earliest result added.
        /// </summary>
        internal void Add(ActionResult item) { _items.Add(item); }
    }
}
