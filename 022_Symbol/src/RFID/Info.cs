using Symbol.Attributes;


namespace Symbol.RFID
{
	/// <summary>
	/// Read-only status view of a Reader; the attributes describe each property to tools that read
	/// them.
	/// </summary>
	public class Info
	{
		private Reader m_clsReader = null;

		public Info(Reader clsReader)
		{
			m_clsReader = clsReader;
		}

		[PropertyName("IsEnabled")]
		[PropertyType(typeof(bool), "bool")]
		[PropertyValue("False", 0)]
		[PropertyValue("True", 1)]
		public bool IsEnabled
		{
			get
			{
				return m_clsReader.m_bIsEnabled;
			}
		}

		//This was added for the 'busy cursor'
		//basic info if we are currently blocked by a radio operation
		[PropertyName("IsBusy")]
		[PropertyType(typeof(bool), "bool")]
		[PropertyValue("False", 0)]
		[PropertyValue("True", 1)]
		public bool IsBusy
		{
			get
			{
				// Any nonzero value means an action holds the busy flag.
				if (m_clsReader.m_nStarted == 0)
					return false;
				else
					return true;
			}
		}

		[PropertyName("PendingReads")]
		[PropertyType(typeof(uint), "uint")]
		public int PendingReads
		{
			get
			{
				// Reads the count of the reader's pending-read collection; it is returned as an
				// int even though PropertyType declares uint.
				return m_clsReader.m_PendingReads.Count;
			}
		}
	}
}
