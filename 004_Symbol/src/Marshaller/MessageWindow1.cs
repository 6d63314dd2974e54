namespace Symbol.Marshaller
{
    /// <summary>
    /// This version of MessageWindow does not account for system window messages since
    /// the CE default message window handling already allocates window message headers.
    /// </summary>
    public class MessageWindow1 : Microsoft.WindowsCE.Forms.MessageWindow
    {
		/// <summary>
		/// Constructs a symbol message window.
		/// </summary>
        public MessageWindow1 ()
        {
        }
    }//class MessageWindow1
	
}
