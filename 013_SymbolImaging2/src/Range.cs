using System;
using System.Windows.Forms;


namespace Symbol.Imaging2
{
    public struct Range
    {
        #region Public and protected members

        private int m_nMin, m_nMax, m_nStep; //members

        // Create an empty Range.
        public static readonly Range Empty;

        public Range(int min, int max, int step)
        {
            m_nMin = min;
            m_nMax = max;
            m_nStep = step;
        }

        static Range()
        {
            // Empty has all three fields zero, so any Range(0, 0, 0) also reports IsEmpty.
            Empty = default(Range);
        }

        // Property to set and get the integer min.
        public int Min
        {
            // Range is a struct, so a setter changes only the copy it is called on.
            set { m_nMin = value; }
            get {return m_nMin;}

        }

        // Property to set and get the integer max.
        public int Max
        {
            set { m_nMax = value; }
            get {return m_nMax;}
    
        }

        // Property to set and get the integer Step.
        public int Step
        {
            set { m_nStep = value; }
            get {return m_nStep;}
    
        }

        // Property to get if the struct is Empty.
        public bool IsEmpty { get { return this == Empty; } }



        public override bool Equals(object obj) 
        {
            // Null or any non-Range object is never equal.
            if (!(obj is Range))
                return false;

            Range wob = (Range)obj;
            return (wob.m_nMin == m_nMin) && ( wob.m_nMax == m_nMax ) && ( wob.m_nStep == m_nStep ) ;
        }

        public override int GetHashCode()
        {
            // Equal ranges hash equally because the fields are shifted and XORed; bits shifted
            // past 32 are lost. Example: (1, 2, 3) gives 1 ^ 16384 ^ 1572864 = 1589249.
            return m_nMin ^ (m_nMax << 13) ^ (m_nStep << 19) ;
        }

        public static bool operator == (Range left, Range right) { return (left.m_nMin == right.m_nMin)&&(left.m_nMax == right.m_nMax)&&(left.m_nStep == right.m_nStep) ; } 
        public static bool operator != (Range left, Range right) { return !(left == right); }

        #endregion

    }

}
