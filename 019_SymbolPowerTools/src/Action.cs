using System;
using Symbol.PowerTools;

namespace Symbol.PowerTools
{
    /// <summary>
    /// Defines the various locate and launch actions to register.
    /// This is a collection of one or more actions.
    /// Once registered, an action is persistent until actively unregistered.
    /// Powering off the device does not remove actions.  
    /// </summary>
    /// <example>
    /// This sample shows how to write an OnAction eventhandler.
    /// <code>
    /// public void OnActionEvent(object sender, ActionResult res) {
    ///     if (res.Result == LAL_ACTION_RESULT.INITIATED) {
    ///         //Action Initiated this message will never will appear since actions are behind-the-scenes.
    ///         System.Diagnostics.Debug.WriteLine("ActionResult : Locate and Launch Action Initiated" );
    ///     } else if (res.Result == LAL_ACTION_RESULT.FAILED) {
    ///          //Action Failed if this message appear, please see messages that follow for details.
    ///         System.Diagnostics.Debug.WriteLine("ActionResult : Locate and Launch Action Failed");
    ///        
    ///         //Result of the action failure if any, possibly in native format.
    ///         System.Diagnostics.Debug.WriteLine("Result : " + res.ResultString); 
    ///
    ///     } else if (res.Result == LAL_ACTION_RESULT.COMPLETED) {
    ///         //Action Completed any developer specific action can happen here.
    ///         System.Diagnostics.Debug.WriteLine("ActionResult : Locate and Launch Action Completed");
    ///         
    ///         //Result of the action completed if any, possibly in native format.
    ///         System.Diagnostics.Debug.WriteLine("ResultString : " + res.ResultString);
    ///         
    ///     }
    ///     
    /// }
    /// </code>
    /// There are different ways in which the registered actions can be deleted.
    /// 1. Innately, after a action is registered, developer is free to unregister or delete an action at any point of time. 
    /// Unregistering comes in following flavors:
    /// <list type=" bullet">
    /// <item> Unregister a particular action. </item>
    /// <item> Unregister the actions of a powertools custom application. </item>
    /// <item> Unregister actions of a ActionGroup. </item>
    /// </list>
    /// 2. Implicitly, only in case of INITIATED (without ActionExecutionCount) and MOVE_IN_RANGE notification combination, once action is launched, 
    /// the registered action will be removed.
    /// 3. Also registered action(s) will be removed, if an action contains 
    /// exepcutive details such as Dll path and function name. 
    /// 
    /// <code>
    /// For more samples, see Locate And Launch samples in PowerToolsCE.NET/Samples folder.
    /// </code>
    /// </example>
    public class Action
    {
        /// <summary>
        /// Native handles for this action. They stay IntPtr.Zero until the registration code sets
        /// them.
        /// </summary>
        internal IntPtr m_RegistrationHandle = IntPtr.Zero;
        internal IntPtr m_ActionNotifyHandle = IntPtr.Zero;

        private double m_nLatitude;
        private double m_nLongitude;
        private double m_nRange;
        private LAL_ACTION_ID m_ID;
        private Int32 m_nActionDelay;
        private Int32 m_nActionExecutionCount;
        private LAL_ACTION_WHEN m_ActionWhen;
        private string m_sActionString = string.Empty;
        private string m_sFriendlyName = string.Empty;


        /// <summary>
        /// Copies every setting from the Actions object, so later changes to that object do not
        /// reach this action.
        /// </summary>
        internal Action(Actions actions)
        {
            // The values are assigned straight to the fields, so the length checks in the
            // ActionString and FriendlyName setters are skipped here.
            m_ID = actions.ID;
            m_nLatitude = actions.Latitude;
            m_nLongitude = actions.Longitude;
            m_nRange = actions.Range;
            m_nActionDelay = actions.ActionDelay;
            m_nActionExecutionCount = actions.ActionExecutionCount;
            m_ActionWhen = actions.ActionWhen;
            m_sFriendlyName = actions.FriendlyName;
            m_sActionString = actions.ActionString;
        }


        /// <summary>
        /// Latitude as defined in the <see cref="Action"/>.
        /// </summary>
        public double Latitude
        {
            get{ return m_nLatitude; }
            set{ m_nLatitude = value; }
        }

        /// <summary>
        /// Longitude as defined in the <see cref="Action"/>.
        /// </summary>
        public double Longitude
        {
            get{ return m_nLongitude; }
            set{ m_nLongitude = value; }
        }

        /// <summary>
        /// Radius (in metres ) as defined in the <see cref="Action"/>.
        /// </summary>
        public double Range
        {
            get{ return m_nRange; }
            set{ m_nRange = value; }
        }

        /// <summary>
        /// <see cref="LAL_ACTION_ID"/> to specify the action type. Only specified actions are supported.
        /// </summary>
        public LAL_ACTION_ID ID
        {
            get{ return m_ID; }
            set{ m_ID = value; }
        }

        /// <summary>
        /// Time to wait (in seconds) as defined in the <see cref="Action"/>, after which
        /// the action will trigger.
        /// </summary>
        /// <remarks>
        /// 1. ActionDelay has no effects if the registered action utilizes any of the MOVE_IN_RANGE or MOVE_OUT_OF_RANGE notifications.
        /// ActionWhen and ActionDelay are inter-dependent.
        /// 2. ActionDelay is applicable only once. The action is going to be unregistered after its being launched.
        /// To reapply, recursion has to be used to figure out when the action has to be launched again.
        /// </remarks>
        public Int32 ActionDelay
        {
            get{ return m_nActionDelay; }
            set{ m_nActionDelay = value; }
        }

        /// <summary>
        /// Number of times an action can be executed before it is unregistered.
        /// </summary>
        public Int32 ActionExecutionCount
        {
            get{ return m_nActionExecutionCount; }
            set{ m_nActionExecutionCount = value; }
        }

        /// <summary>
        /// Maximum Length = 512, Action string as defined by the <see cref="Action"/>.
        /// A single action string is defined with a predefined macro sequence. Multiple action strings can be separated by a delimeter ";".
        /// Set the action string to "?" to trigger the OnAction event without action execution.
        /// </summary>
        public string ActionString
        {
            get{ return m_sActionString; }
            set
            {
                // The 512 limit matches the SizeConst of szActionString in LAL_REGISTER and
                // LAL_RESULT. A null value throws on Length before the check is reached.
                if( value.Length > 512 )
                    throw new Exception( "ActionString : " + Resources.GetString("ERROR_MAXSTRINGLENGTH") ) ;

                // The string is stored as given. Splitting on ";" and the "?" value are left to
                // the native side.
                m_sActionString = value; 
            }
        }

        /// <summary>
        /// Notification type as defined by the <see cref="Action"/>.
        /// </summary>
        public LAL_ACTION_WHEN ActionWhen
        {
            get{ return m_ActionWhen; }
            set{ m_ActionWhen = value; }
        }

        /// <summary>
        /// <see cref="ActionGroup"/> unique friendly name.
        /// </summary>
        /// <remarks>
        /// This attribute is no longer available.
        /// </remarks>
        public string FriendlyName
        {
            get{ return m_sFriendlyName; }
            set
            {
                // The 32 limit matches the SizeConst of szFriendlyName in LAL_REGISTER. A null
                // value throws on Length.
                if( value.Length  > 32 )
                    throw new Exception( "FriendlyName : " + Resources.GetString("ERROR_MAXSTRINGLENGTH") ) ;
                
                m_sFriendlyName = value; 
            }
        }
    }
}
