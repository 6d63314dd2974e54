namespace TelbeLix
{
	/// <summary>
	/// This class provides the Motion Values for X, Y and Z.
	/// </summary>
	public class MotionEventArgs:ReaderEventArgs
	{
		/// <summary>
		/// Per-axis raw values from the reader, unsigned 16-bit, with no scaling applied.
		/// </summary>
		private ushort xMotion;
		private ushort yMotion;
		private ushort zMotion;
		/// <summary>
		/// Initializes a new MotionEventArgs for Motion Detected event.
		/// </summary>
		/// <param name="readerName">Reader name in which the event occured.</param>
		/// <param name="xMotion">Motion values for axis X</param>
		/// <param name="yMotion">Motion values for axis Y</param>
		/// <param name="zMotion">Motion values for axis Z</param>
		public MotionEventArgs(string readerName, ushort xMotion, ushort yMotion, ushort zMotion):base(readerName)
		{
			// Stored in x, y, z order; swapping the arguments would swap the axes silently.
			this.xMotion = xMotion;
			this.yMotion = yMotion;
			this.zMotion = zMotion;
		}		
		/// <summary>
		/// Returns the motion value for axis X.
		/// </summary>
		public ushort XMotion
		{
			get{return xMotion;}
		}
		/// <summary>
		/// Returns the motion value for axis Y.
		/// </summary>
		public ushort YMotion
		{
			get{return yMotion;}
		}
		/// <summary>
		/// Returns the motion value for axis Z.
		/// </summary>
		public ushort ZMotion
		{
			get{return zMotion;}
		}
	}
}
