/*
 * Stores an integer minimum, maximum and step as a mutable value type; Equals, == and the hash all
 * compare the three fields, and IsEmpty tests against the all-zero Empty.
 */
using System;

namespace Symbol.Imaging
{
	public struct Range
	{
		public Range(int min, int max, int step)
		{
			m_nMin = min;
			m_nMax = max;	
			m_nStep = step;
		}

		private int m_nMin;

		public int Min {
			get { return m_nMin; }
			set { m_nMin = value; }
		}

		private int m_nMax;

		public int Max {
			get { return m_nMax; }
			set { m_nMax = value; }
		}

		private int m_nStep;

		public int Step {
			get { return m_nStep; }
			set { m_nStep = value; }
		}

		public static readonly Range Empty;

		public bool IsEmpty {
			// Any range whose three fields are all zero counts as empty, including new Range(0, 0,
			// 0).
			get { return this == Range.Empty; }
		}

		static Range() {
			Range.Empty = new Range();
		}



		public override bool Equals(Object obj) {
			
			// Null or an object of any other type is unequal.
			if( obj is Range == false)
				return false;

			Range r = (Range)obj;

			return((r.m_nMin == this.m_nMin) &&
				   (r.m_nMax == this.m_nMax) &&
				   (r.m_nStep == this.m_nStep));
			
		}

		public override int GetHashCode() {
			// Shifting Max 13 bits and Step 19 bits keeps equal values in different fields from
			// cancelling; Min 1, Max 1, Step 0 gives 1 ^ 8192 = 8193.
			return m_nMin ^ (m_nMax << 13) ^ (m_nStep << 19);
		}

		public static bool operator == (Range left, Range right) {
			return(left.m_nMin == right.m_nMin &&
					left.m_nMax == right.m_nMax&&
					left.m_nStep == right.m_nStep);
		}

		public static bool operator != (Range left, Range right) {
			return !(left == right);
		}
	
	}
}
