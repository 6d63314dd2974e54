using System;

namespace Symbol.PowerTools
{
    /// <summary>
    /// Result of the registered action
    /// </summary>
    public class ActionResult
    {
        /// <summary>
        /// These fields are internal so the library can copy a native LAL_RESULT into them. Callers
        /// only see them through getters.
        /// </summary>
        internal double m_nLatitude;
        internal double m_nLongitude;
        internal double m_nRange;
        /// <summary>
        /// Holds the action type echoed back from the registration, not a value chosen for the
        /// result.
        /// </summary>
        internal LAL_ACTION_ID m_ID;
        internal Int32 m_nActionDelay;
        internal Int32 m_nActionExecutionCount;
        internal string m_sActionString;
        internal LAL_ACTION_WHEN m_ActionWhen;
        internal string m_sFriendlyName;
        /// <summary>
        /// One of INITIATED, COMPLETED, FAILED or UPDATED, as the native layer reported it.
        /// </summary>
        internal LAL_ACTION_RESULT m_Result;
        /// <summary>
        /// The only field callers may change. Per the summary, it tells the library whether to keep
        /// the action after the result is delivered.
        /// </summary>
        internal Boolean m_DeleteAction;
        /// <summary>
        /// Raw text from the native side, up to the 512-character buffer in LAL_RESULT. It may be
        /// in native format.
        /// </summary>
        internal string m_sResultString;

        /// <summary>
        /// Internal so results are built only by the library, never by callers.
        /// </summary>
        internal ActionResult(){}

        /// <summary>
        /// Latitude as defined by the <see cref="Action"/>.
        /// </summary>
        public double Latitude
        {
            get{ return m_nLatitude; }
        }

        /// <summary>
        /// Longitude as defined by the <see cref="Action"/>.
        /// </summary>
        public double Longitude
        {
            get{ return m_nLongitude; }
        }

        /// <summary>
        /// Radius as defined by the <see cref="Action"/>.
        /// </summary>
        public double Range
        {
            get{ return m_nRange; }
        }

        /// <summary>
        /// <see cref="LAL_ACTION_ID"/> to specify action type.
        /// </summary>
        public LAL_ACTION_ID ID
        {
            get{ return m_ID; }
        }

        /// <summary>
        /// Time to wait (in seconds) as defined by the <see cref="Action"/>, 
        /// after which the action will trigger.
        /// </summary>
        public Int32 ActionDelay
        {
            get{ return m_nActionDelay; }
        }

        /// <summary>
        /// Number of times an action can be executed before it is unregistered.
        /// </summary>
        public Int32 ActionExecutionCount
        {
            get{ return m_nActionExecutionCount; }
        }

        /// <summary>
        /// Action string as defined by the <see cref="Action"/>.
        /// </summary>
        public string ActionString
        {
            get{ return m_sActionString; }
        }

        /// <summary>
        /// Notification type as defined by the <see cref="Action"/>.
        /// </summary>
        public LAL_ACTION_WHEN ActionWhen
        {
            get{ return m_ActionWhen; }
        }

        /// <summary>
        /// Friendly name as defined by the <see cref="Action"/>.
        /// </summary>
        public string FriendlyName
        {
            get{ return m_sFriendlyName; }
        }

        /// <summary>
        /// <see cref="LAL_ACTION_RESULT"/> to specify action result type.
        /// </summary>
        public LAL_ACTION_RESULT Result
        {
            get{ return m_Result; }
        }

        /// <summary>
        /// Indicates an intent to override the behavior of un registering an action. 
        /// By Default after an action resutl has been sent to an application, the respective action will be unregistered.
        /// Use this action result field to preserve an action. 
        /// </summary>
        public Boolean DeleteAction
        {
            get{ return m_DeleteAction; }
            set{ m_DeleteAction = value; }
        }

        /// <summary>
        /// Results of the action attempted, in native format.
        /// </summary>
        public string ResultString
        {
            get{ return m_sResultString; }
        }
    }
}
