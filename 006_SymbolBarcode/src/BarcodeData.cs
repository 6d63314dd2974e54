using System;

namespace Symbol.Barcode
{
	#region class BarcodeData
	/// <summary>
	/// The BarcodeData class encapsulates barcode data.
	/// </summary>
	/// <example>
	/// The following code demonstrates accessing barcode data:
	/// <code>
	/// 
	/// BarcodeData bcData = new BarcodeData(readerData);
	/// if( bcData.Type != DecoderTypes.UNKNOWN)
	/// {
	///		System.Diagnostics.Debug.WriteLine("Barcode text "+ bcData.Text);
	///		System.Diagnostics.Debug.WriteLine("Barcode type "+ bcData.Type);
	/// }
	///
	/// </code>
	/// </example>

	public class BarcodeData
	{
		/// <summary>
		/// Defaults used when the constructor is given anything other than a ReaderData: empty
		/// text, UNKNOWN type, and the construction time.
		/// </summary>
		private String m_sText	= "";
		private DecoderTypes m_Type = DecoderTypes.UNKNOWN;
		/// <summary>
		/// DateTime.Now is read when the instance is created. It is overwritten by the scan's own
		/// timestamp only when a ReaderData is supplied.
		/// </summary>
		private DateTime m_clsTimeStamp	= DateTime.Now;

		/// <summary>
		/// A new BarcodeData instance built from reader data
		/// </summary>
        /// <param name="obj">barcode data</param>
		public BarcodeData(object obj)
		{
			// The `is` test is false for null and for any other type, so such input never throws
			// here and silently yields the default values.
			if(obj is ReaderData)
			{
				ReaderData data			= (ReaderData)obj;
				m_sText			= data.Text;
				m_Type			= data.Type;
				m_clsTimeStamp	= data.TimeStamp;
			}
        }
		/// <summary>
		/// An instance of a barcode text
		/// </summary>
		public String Text
		{
			get 
			{
				return m_sText;
			}
		}
		/// <summary>
		/// An instance of a barcode type
		/// </summary>
		public DecoderTypes Type
		{
			get 
			{
				return m_Type;
			}
		}
		/// <summary>
		/// An instance of a barcode time stamp
		/// </summary>
		public DateTime TimeStamp
		{
			get 
			{
				return m_clsTimeStamp;
			}
		}
	}

	#endregion
}
