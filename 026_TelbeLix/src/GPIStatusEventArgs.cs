namespace TelbeLix
{
	/// <summary>
	/// This class provides the GPI status when the pin change received.
	/// </summary>
	public class GPIStatusEventArgs: ReaderEventArgs
	{		
		/// <summary>
		/// Initializes a new GPIStatusEventArgs instance with the reader name and GPI pin values.
		/// </summary>
		/// <param name="readerName">Reader name from which the GPI Change event received.</param>
		/// <param name="inputPins">Input Pin status</param>
		public GPIStatusEventArgs(string readerName, bool[] inputPins):base(readerName)
		{
			// Holds one flag per input pin, kept by reference. Index-to-pin mapping is set by
			// whoever raises the event.
			this.inputPins = inputPins;
		}
		private bool[] inputPins;
		/// <summary>
		/// Gets input pin status of all the input pins
		/// </summary>
		public bool[] InputStatus
		{
			get{return inputPins;}
		}
	}
}
