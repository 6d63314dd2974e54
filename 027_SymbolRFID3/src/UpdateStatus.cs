#region Using directives

using System;

#endregion

namespace Symbol.RFID3
{
    /// <summary>
    /// This class represents the update status.
    /// </summary>
    public class UpdateStatus
    {
        #region Private Data
        /// <summary>
        /// Filled in by the update classes through GetUpdateStatus; the public view is read-only.
        /// </summary>
        internal String m_sUpdateInfo;
        /// <summary>
        /// Starts at zero until the first status read fills it in.
        /// </summary>
        internal UInt32 m_nPercentage;
        #endregion // Private Data

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        internal UpdateStatus()
        {
            this.m_sUpdateInfo = String.Empty;
        }
        #endregion // Constructors

        #region Public Methods
        /// <summary>
        /// Get update information.
        /// </summary>
        public String UpdateInfo
        {
            get { return m_sUpdateInfo; }
        }
        /// <summary>
        /// Get update percentage.
        /// </summary>
        public UInt32 Percentage
        {
            get { return m_nPercentage; }
        }
        #endregion // Public Methods
    }
}
