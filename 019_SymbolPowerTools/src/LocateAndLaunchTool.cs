/*
 * Wraps a native locate-and-launch facility in an object with an explicit lifecycle. Start opens
 * the native wrapper through m_PInvokes and records success. Stop deletes all actions, closes the
 * wrapper only if it was started, then stops the action thread. The Actions collection gets a back
 * reference to this tool, and callers subscribe to OnAction, whose handler count tells Dispose
 * whether there are handlers to unhook. Actions, Start and Stop throw once the object is disposed,
 * and so does a second explicit Dispose.
 */
using System;
using System.Text;

namespace Symbol.PowerTools
{
    #region class LocateAndLaunchTool
    public class LocateAndLaunchTool
    {
        #region Inner Types
        public delegate void OnActionHandler(ActionResultCollection actionResultCollection);
        #endregion

        #region Constants
        internal const int MAX_ACTIONSTRING_LENGTH = 512;
        internal const int MAX_FRIENDLYNAME_LENGTH = 32;
        #endregion

        #region Member Variables 
        private Actions m_Actions;
        internal LocateAndLaunchPInvokes m_PInvokes;

        private bool m_bDisposed;
        private bool m_bIsStarted;

        /// <summary>
        /// Goes up on each add and down on each remove through the OnAction accessors; Dispose
        /// treats a positive count as meaning m_OnAction holds handlers.
        /// </summary>
        internal int m_ActionHandlerCount = 0;
        internal event OnActionHandler m_OnAction;
        #endregion

        #region Construction

        public LocateAndLaunchTool()
        {
            m_PInvokes = new LocateAndLaunchPInvokes();

            m_Actions = new Actions(this);
        }

        #endregion

        #region Disposal
        public void Dispose()
        {
            if (m_bDisposed)
            {
                throw new Exception("Dispose : "
                        + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }

            Dispose(true);

            // Suppressing finalization keeps the finalizer from calling Dispose(false) later.
            GC.SuppressFinalize(this);
        }

        // Dispose can be called multiple times.
        // If someone calls Dispose manually, we need to 
        // suppress self-finalize mechanism. There's no point in
        // calling Dispose again on garbage collection.
        // Pass in true if someone explicitly called Dispose
        // Pass in false if we are called from the 
        // finalizer to do all the cleanup needed
        private void Dispose(bool disposing)
        {
            if (!m_bDisposed)
            {
                // Stop runs before m_bDisposed is set, because Stop throws once the flag is true.
                Stop();

                if (m_ActionHandlerCount > 0)
                {
                    // remove event handlers
                    foreach (Delegate handler in m_OnAction.GetInvocationList())
                    {
                        OnActionHandler eventHandler = (OnActionHandler)handler;

                        // Removing through the OnAction accessor rather than the field also
                        // decrements m_ActionHandlerCount for each handler. GetInvocationList
                        // returns a snapshot, so unhooking inside the loop does not disturb the
                        // iteration.
                        OnAction -= eventHandler;
                    }

                    m_OnAction = null;
                }

                m_bDisposed = true;
            }
        }

        ~LocateAndLaunchTool()
        {
            // We are called from a finalizer, do all the cleanup
            Dispose(false);
        } 
        #endregion

        #region Properties
        public Actions Actions
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new Exception("Dispose : "
                            + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
                }

                return m_Actions;
            }
        }
        #endregion

        #region Public Methods
        public LocateAndLaunchResults Start()
        {
            if (m_bDisposed)
            {
                throw new Exception("Dispose : "
                        + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }

            LocateAndLaunchResults opResult = m_PInvokes.OpenWrapper();
            // m_bIsStarted becomes true only on LAL_SUCCESS, so after a failed open Stop does not
            // call CloseWrapper.
            if (opResult == LocateAndLaunchResults.LAL_SUCCESS)
            {
                m_bIsStarted = true; 
            }
            return opResult;            
        }

        public LocateAndLaunchResults Stop()
        {
            if (m_bDisposed)
            {
                throw new Exception("Dispose : "
                        + Resources.GetString("ERROR_DISPOSEDOBJECTACCESS"));
            }

            // Actions are cleared on every Stop, even if Start never succeeded, and before the
            // wrapper is closed.
            m_Actions.DeleteAll();

            LocateAndLaunchResults opResult = LocateAndLaunchResults.LAL_SUCCESS;
            if (m_bIsStarted)
            {
                opResult = m_PInvokes.CloseWrapper();
                // If CloseWrapper fails, m_bIsStarted stays true so a later Stop tries the close
                // again. The action thread is stopped either way.
                if (opResult == LocateAndLaunchResults.LAL_SUCCESS)
                {
                    m_bIsStarted = false;
                }
            }
            m_Actions.StopThread();

            return opResult;
        } 

        #endregion

        #region Events
        public event OnActionHandler OnAction
        {
	 		add 
	 		{ 
	 			m_OnAction += value;                
                m_ActionHandlerCount++;
	 		}
	 		remove 
	 		{ 
	 			m_OnAction -= value;
	            m_ActionHandlerCount--;
            }
        }

        internal void RaiseOnActionEvent
                (ActionResultCollection actionResultCollection)
        {
            // The field is null when no handler is attached or after Dispose has cleared it.
            if (m_OnAction != null)
            {
                m_OnAction(actionResultCollection);
            }
        }
        #endregion
    }
    #endregion
}
