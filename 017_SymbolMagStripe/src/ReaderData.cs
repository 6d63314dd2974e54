/*
 * Carries one swiped card's data through the generic reader API: text, source, time stamp and
 * result, held in internal fields the reader fills; Result can also be set through its property.
 */
using System;

namespace Symbol.MagStripe
{
    /// <summary>The data of one swiped card: the tracks as the reader formats them under its settings.</summary>
    public class ReaderData : Symbol.Generic.ReaderData
    {
        internal string m_sText = "";
        internal string m_sSource = "";
        internal DateTime m_TimeStamp = DateTime.Now;
        /// <summary>
        /// A record that is never filled in reports CANCELED.
        /// </summary>
        internal Results m_Result = Results.CANCELED;

        public override Results Result
        {
            get { return m_Result; }
            set { m_Result = value; }
        }

        public override string Text { get { return m_sText; } }

        public override string Source { get { return m_sSource; } }

        public override DateTime TimeStamp { get { return m_TimeStamp; } }

        public override void Dispose()
        {
        }

        public override string ToString()
        {
            return m_sText;
        }
    }
}
