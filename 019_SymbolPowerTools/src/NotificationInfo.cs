namespace Symbol.PowerTools
{
    /// <summary>
    /// Defines the various parameters to use for notification when paired or unpaired.
    /// </summary>
    public class NotificationInfo
    {
         /// <summary>
         /// Defaults to NONE, the first NOTIFYTYPES member, so no notification is made unless one
         /// is set.
         /// </summary>
         internal NOTIFYTYPES m_NotifyType;

        internal NotificationInfo() {}


        /// <summary>
        /// Notification type on the application happening to be in background or foreground during pair/unpair.
        /// </summary>
        public NOTIFYTYPES NotifyType
        {
            get { return m_NotifyType; }
            set { m_NotifyType = value; }
        }
    }
}
