namespace Symbol.Imaging2
{
	using System;

	/// <summary>
	/// Min/max range.
	/// </summary>
	public struct Range
	{
		/// <summary>
		/// Empty representation of this type.
		/// </summary>
		public static readonly Range Empty;

		private int m_nMin;
		private int m_nMax;
		private int m_nStep;
				
		/// <summary>
		/// Initializes a new <see cref="Range"/>.
		/// </summary>
		/// <param name="min">Low end of the range.</param>
		/// <param name="max">High end of the range.</param>
		/// <param name="step">Increment or decrement within the range.</param>
		public Range( int min, int max, int step )
		{
			this.m_nMin = min;
			this.m_nMax = max;
			this.m_nStep = step;
		}

		static Range()
		{
			Range.Empty = new Range();
		}

		/// <summary>
		/// Returns whether or not the range is empty.
		/// </summary>
		public bool IsEmpty
		{
			// Comparison is by value, so any Range built as (0, 0, 0) also reports empty, not only
			// Range.Empty itself.
			get{ return this == Range.Empty; }
		}
		
		/// <summary>
		/// Gets the minimum value contained in the range.
		/// </summary>
		public int Min
		{
			get{ return m_nMin; }
			set{ m_nMin = value; }
		}
		
		/// <summary>
		/// Gets the maximum value contained in the range.
		/// </summary>
		public int Max
		{
			get{ return m_nMax; }
			set{ m_nMax = value; }
		}

		/// <summary>
		/// Gets the step by which the range can be incremented or decremented.
		/// </summary>
		public int Step
		{
			get{ return m_nStep; }
			set{ m_nStep = value; }
		}

		/// <summary>
		/// Determines whether two Range instances are equal.
		/// </summary>		
		public override bool Equals( object obj )
		{
			// Null and non-Range objects compare unequal instead of throwing.
			if( !(obj is Range) ) return false;
			Range comp = (Range) obj;
			return comp.m_nMin == this.m_nMin && comp.m_nMax == this.m_nMax && comp.m_nStep == this.m_nStep;
		}

		/// <summary>
		/// Used for putting Range in certain collection base structures.
		/// </summary>
		public override int GetHashCode()
		{
			// Equal ranges always hash alike, and the shifts spread the three fields apart, e.g.
			// (1, 2, 1) gives 1 ^ 16384 ^ 524288 = 540673. High bits of Max and Step are shifted
			// out, so distinct ranges can collide.
			return m_nMin ^ (m_nMax << 13) ^ (m_nStep << 19);
		}

		/// <summary>
		/// Determines whether two Range instances are not equal.
		/// </summary>
		public static bool operator !=( Range left, Range right )
		{
			// Defined through == so the two operators never disagree.
			return ( !(left == right) );
		}
		/// <summary>
		/// Determines whether two Range instances are equal.
		/// </summary>
		public static bool operator ==( Range left, Range right )
		{
			return ( left.m_nMin == right.m_nMin && left.m_nMax == right.m_nMax && left.m_nStep == right.m_nStep );
		}
	}
}
