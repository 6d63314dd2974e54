#region Using directives

using System;

#endregion

namespace Symbol.RFID3
{
	/// <summary>
	/// This class represents the Reader Information.
	/// </summary>
	public class ReaderInfo
	{
		#region Private Data
		internal String m_sName;
		internal String m_sDescription;
		internal String m_sLocation;
		internal String m_sContact;
        #endregion // Private Data

        #region Constructors
        /// <summary>
        /// Constructor(default)
        /// </summary>
        internal ReaderInfo()
		{
			// The internal default gives empty strings, while the public constructor stores its
			// arguments as given, nulls included.
			this.m_sName = String.Empty;
			this.m_sDescription = String.Empty;
			this.m_sLocation = String.Empty;
			this.m_sContact = String.Empty;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">name of the reader</param>
		/// <param name="description">description of the reader usage</param>
		/// <param name="location">location where reader is installed</param>
        /// <param name="contact">contact person information</param>
		public ReaderInfo(string name, string description, string location, string contact)
		{
			// No validation; values are stored as passed.
			this.m_sName = name;
			this.m_sDescription = description;
			this.m_sLocation = location;
			this.m_sContact = contact;
		}
		#endregion // Constructors

		#region Public Methods
        /// <summary>
        /// Name property.
        /// </summary>
        public string Name
        {
            get { return this.m_sName; }
            set { this.m_sName = value; }
        }
        /// <summary>
        /// Description property.
        /// </summary>
        public string Description
        {
            get { return this.m_sDescription; }
            set { this.m_sDescription = value; }
        }
        /// <summary>
        /// Location property.
        /// </summary>
        public string Location
        {
            get { return this.m_sLocation; }
            set { this.m_sLocation = value; }
        }
        /// <summary>
        /// Contact Information property.
        /// </summary>
        public string Contact
        {
            get { return this.m_sContact; }
            set { this.m_sContact = value; }
        }
        #endregion // Public Methods
    }
}
