using System;
using System.Collections;
using System.Threading;

namespace Symbol.PowerTools
{
	/// <summary>
	/// Provides access to the collection of actions to be executed.
	/// </summary>
	/// <remarks>
	/// Use this class to create, access, and delete actions from the collection.
	/// To create a new action, set all of the properties to the 
	/// desired value and then call the Add() method.	
	/// </remarks>
	public class Actions
	{
		/// <summary>
		/// Passed as the wait timeout so the waits never time out.
		/// </summary>
		private		const UInt32	INFINITE = 0xFFFFFFFF;

		private		double			m_nLatitude;
		private		double			m_nLongitude;
		private		double			m_nRange;
		private		LAL_ACTION_ID	m_ID;
		private		int				m_nActionDelay;
		private		int				m_nActionExecutionCount;
		private		string			m_sActionString;
		private		LAL_ACTION_WHEN	m_ActionWhen;
		private		string			m_sFriendlyName;
		/// <summary>
		/// Signalled by StopThread to make the notification thread leave its loop.
		/// </summary>
		private		IntPtr			m_ActionNotifyThreadExitHandle		= IntPtr.Zero;
		/// <summary>
		/// Created by StopThread and set by the thread just before it exits, so StopThread can
		/// block until shutdown has finished.
		/// </summary>
		private		IntPtr			m_ActionNotifyThreadExitWaitHandle	= IntPtr.Zero;
		/// <summary>
		/// One event shared by every registered action. The native side signals it when results are
		/// ready.
		/// </summary>
		private		IntPtr			m_ActionNotifyHandle				= IntPtr.Zero;

		private		LocateAndLaunchTool		m_LandLTool;
		private		LocateAndLaunchPInvokes m_PInvokes;
		private		Action					m_Action;
		private		ArrayList				m_ActionList;
		private		bool					m_bActionNotifyThreadRunning;


		internal Actions( LocateAndLaunchTool LandLTool)
		{
			m_LandLTool			= LandLTool;
			m_PInvokes			= LandLTool.m_PInvokes;
			m_ActionList		= new ArrayList();

			ResetValues();
		}

		#region Public Interfaces

		/// <summary>
		/// Creates a new action, registers it with Locate &amp; Launch and adds it to the collection.
		/// </summary>
		/// <example> This example shows how to create action by setting the property values and calling the Add function.
		/// <code lang="CS">
		/// LandL.ActionString = "sms.exe";
		/// LandL.Latitude = 37.777019;
		/// LandL.Longitude = -122.393788;
		/// LandL.Range = 0.25;
		/// LandL.ID = LAL_ACTION_ID.AT_LOCATION;
		/// LandL.ActionWhen = LAL_ACTION_WHEN.WHEN_IN_ZONE;
		/// LandL.FriendlyName = "sendSMS";
		///	int out;
		///	out = (int)LandL.Add();
		///	if( out == LAL_ERROR_SUCCESS )
		///	{ // Action created.
		///	}	
		///	</code>
		///	</example>
		///	<returns> 
		/// LocateAndLaunchResults.LAL_SUCCESS :: Function executed successfully.<br />
		/// LocateAndLaunchResults.LAL_ERROR_INVALID_WHEN_VALUE :: Invalid "ActionWhen" value.<br />
		/// LocateAndLaunchResults.LAL_ERROR_INVALID_ID_VALUE :: Invalid "ID" value.<br />
		/// LocateAndLaunchResults.LAL_ERROR_INVALID_STRING :: Empty "Action String".<br />
		/// LocateAndLaunchResults.LAL_ERROR_LIST_FULL :: Actions.ActionCount returns LAL_MAX_ACTIONS_REACHED.
		/// </returns> 
			public LocateAndLaunchResults Add()
		{
			LocateAndLaunchResults result;
			
			// The new Action is built from the property values set on this object at this moment.
			m_Action = new Action( this );
			// The event is created only once and then reused. It goes back to zero only after the
			// thread closes it on exit, and the next Add then creates a new one.
			if( m_ActionNotifyHandle == IntPtr.Zero )
			{
				m_ActionNotifyHandle			= m_PInvokes.CreateEventWrapper();
			}
			m_Action.m_ActionNotifyHandle	= m_ActionNotifyHandle;
			result							= m_PInvokes.RegisterWrapper( m_Action );
			if( result == LocateAndLaunchResults.LAL_SUCCESS )
			{
				// The action is kept only when registration succeeds, so the list mirrors what the
				// native side holds.
				m_ActionList.Add( m_Action );
				// The listener thread starts only when someone handles the event. Actions added
				// while no handler exists start no thread, so their results are not raised until a
				// later Add starts one.
				if( (m_bActionNotifyThreadRunning == false) && (m_LandLTool.m_ActionHandlerCount > 0))
				{
					m_ActionNotifyThreadExitHandle	= m_PInvokes.CreateEventWrapper();
					new Thread(new ThreadStart(ActionNotificationThread)).Start( );
					m_bActionNotifyThreadRunning	= true;
				}
			}
			return result;
		}
		/// <summary>
		/// Deletes the action from the internal ArrayList.
		/// </summary>
		/// <param name="FriendlyName">The user's reference to the action to be deleted.</param>
		/// <example> This example shows how to delete the action using the Actions.Delete(string) function call.
		/// <code lang="CS">
		///LAndL.Actions.Delete("sendSMS");
		///	</code>
		///	</example>
		///	<example> This example shows how to delete the action using the Actions.Delete() function call.
		/// <code lang="CS">
		/// SendSMS.Delete(); 
		/// 	</code>
		///		</example>
		///		<returns> 
		/// LocateAndLaunchResults.LAL_SUCCESS :: Function executed successfully.<br />
		/// LocateAndLaunchResults.LAL_ERROR_NOTINLIST :: FriendlyName is not found in the list.
		///	</returns> 
		public LocateAndLaunchResults Delete( string FriendlyName )
		{
			// Only the first action with a matching name is removed, and names are compared
			// exactly.
			for(int i=0; i<m_ActionList.Count; i++ )
			{
				if( ((Action)m_ActionList[i]).FriendlyName == FriendlyName)
				{
					LocateAndLaunchResults result;
					result = m_PInvokes.UnRegisterWrapper( ((Action)m_ActionList[i]) );
					// If unregistering fails, the action stays in the list and the failure code is
					// returned.
					if( result == LocateAndLaunchResults.LAL_SUCCESS ) 
					m_ActionList.RemoveAt( i );
					return result;
				}
			}
			return LocateAndLaunchResults.LAL_ERROR_NOTINLIST;
		}
		/// <summary>
		/// Deletes the action from the internal ArrayList.
		/// </summary>
		/// <returns> 
		/// LocateAndLaunchResults.LAL_SUCCESS :: Function executed successfully.<br />
		/// LocateAndLaunchResults.LAL_ERROR_NOTINLIST :: FriendlyName is not found in the list.
		///	</returns> 
		public LocateAndLaunchResults Delete()
		{
			return Delete( this.FriendlyName );
		}
		/// <summary>
		/// Deletes all items in the array list and deregisters those actions with Locate &amp; Launch
		/// </summary>
		/// <example> This example shows how to delete all the actions from the arraylist and from Locate &amp; Launch registry.
		/// <code lang="CS">
		/// LandL.Actions.DeleteAll();
		///	</code>
		///	</example>
		///	<returns> 
		/// LocateAndLaunchResults.LAL_SUCCESS :: Function executed successfully.
		///	</returns> 
		public LocateAndLaunchResults DeleteAll()
		{
			LocateAndLaunchResults result = LocateAndLaunchResults.LAL_SUCCESS;
				
			// With an empty list nothing native is called and LAL_SUCCESS comes back.
			if( m_ActionList.Count > 0 )
			{
				result = m_PInvokes.UnRegisterAllWrapper( );
				if( result == LocateAndLaunchResults.LAL_SUCCESS )
				{
					m_ActionList.Clear();
				}
			}
			return result;
		}

		#endregion Public Interfaces

		#region Internal Implementation
		/// <summary>
		/// Waits on index 0 (results ready) and index 1 (exit request). Any other wait result ends
		/// the loop.
		/// </summary>
		private void ActionNotificationThread()
		{
			bool bStillWaiting = true;

			IntPtr []handles = new IntPtr[2];
			handles[0] = m_ActionNotifyHandle;
			handles[1] = m_ActionNotifyThreadExitHandle;

			while( bStillWaiting )
			{
			
				ActionResultCollection actionResultCollection;
				UInt32 nWaitResult = m_PInvokes.WaitForMultipleObjectsWrapper((UInt32)handles.Length, handles, false, INFINITE);
				WaitResult wr = (WaitResult)nWaitResult;

				switch( wr)
				// switch when reached a wait object
				{	
					case WaitResult.WAIT_OBJECT_0:
					// Gets results.
						m_PInvokes.ResetEventWrapper( m_ActionNotifyHandle );
						actionResultCollection = new ActionResultCollection();
						m_PInvokes.GetResultsWrapper( actionResultCollection );
						m_LandLTool.RaiseOnActionEvent( actionResultCollection );
						foreach(ActionResult actionResult in actionResultCollection)
						{
							if( actionResult.DeleteAction == true )
							{
								// Handlers request removal by setting DeleteAction. This runs on
								// the listener thread, not the caller's.
								Delete( actionResult.FriendlyName );
							}
						}
						break;

					case WaitResult.WAIT_OBJECT_1:
						m_PInvokes.ResetEventWrapper( m_ActionNotifyThreadExitHandle );
						m_PInvokes.CloseHandleWrapper( m_ActionNotifyThreadExitHandle );
						m_ActionNotifyThreadExitHandle = IntPtr.Zero;
						// The shared notify event is closed and zeroed here so that a later Add
						// creates a fresh one.
						m_PInvokes.CloseHandleWrapper( m_ActionNotifyHandle );
						m_ActionNotifyHandle = IntPtr.Zero;
						bStillWaiting = false;
						break;
					
					default:
						bStillWaiting = false;
						break;
				}
			}
			// Cleared before the waiter is signalled, so by the time StopThread resumes the flag
			// already reads false.
			m_bActionNotifyThreadRunning = false;
			if( m_ActionNotifyThreadExitWaitHandle != IntPtr.Zero )
			{
				m_PInvokes.SetEventWrapper( m_ActionNotifyThreadExitWaitHandle );
			}
		}

		/// <summary>
		/// Does nothing when no thread is running. Otherwise it blocks until the thread has closed
		/// its handles and exited.
		/// </summary>
		internal void StopThread()
		{
			if( m_bActionNotifyThreadRunning == true )
			{
				// If exit handle is not signaled then signal the event handle.
				m_ActionNotifyThreadExitWaitHandle = m_PInvokes.CreateEventWrapper();
				m_PInvokes.SetEventWrapper( m_ActionNotifyThreadExitHandle );

				// Wait until the event handler exits and sets the 
				// m_ActionNotifyThreadExitWaitHandle event 
				m_PInvokes.WaitForSingleObjectWrapper( m_ActionNotifyThreadExitWaitHandle, INFINITE );
				m_PInvokes.ResetEventWrapper( m_ActionNotifyThreadExitWaitHandle );
				m_PInvokes.CloseHandleWrapper( m_ActionNotifyThreadExitWaitHandle );
			}
		}

		#endregion  Internal Implementation

		#region Public Properties

		/// <summary>
		/// Reset all the local values before adding a new action.
		/// </summary>
		/// <example> This example shows how to reset all the local values to default using ResetValues function.
		/// <code lang="CS">
		/// LandL.ResetValues();
		///	</code>
		///	</example>
		///	<example> This example shows how to reset all the local values to default using Actions.ResetValues function.
		/// <code lang="CS">
		/// LandL.Actions.ResetValues();
		///	</code>
		///	</example>
		public void ResetValues()
		{
			m_nLatitude				= 0;
			m_nLongitude			= 0;
			m_nRange				= 0;
			m_ID					= LAL_ACTION_ID.UNDEFINED;
			m_nActionDelay			= 0;
			// The default is one execution; every other value defaults to zero, empty or
			// UNDEFINED.
			m_nActionExecutionCount	= 1;
			m_sActionString			= string.Empty;
			m_ActionWhen			= LAL_ACTION_WHEN.UNDEFINED;
			m_sFriendlyName			= string.Empty;
		}
		/// <summary>
		/// The Latitude value for the action.
		/// </summary>
		/// <value> Double value specifying the Latitude </value>
		public double Latitude
		{
			get { return m_nLatitude; }
			set { m_nLatitude = value; }
		}
		/// <summary>
		/// The Longitude value for the action.
		/// </summary>
		/// <value> Double value specifying the Longitude </value>
		public double Longitude
		{
			get { return m_nLongitude; }
			set { m_nLongitude = value; }
		}
		/// <summary>
		/// The Range value for the action.
		/// </summary>
		/// <value> Double value specifying the Range </value>
		public double Range	  
		{
			get { return m_nRange; }
			set { m_nRange = value;	}
		}
		/// <summary>
		/// The ID value for the action.
		/// </summary>
		/// <value> LAL_ACTION_ID </value>
		public LAL_ACTION_ID ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}
		/// <summary>
		/// The delay for the action to be executed.
		/// </summary>
		/// <value> Integer value specifying the ActionDelay. </value>
		public int ActionDelay
		{
			get { return m_nActionDelay; }
			set { m_nActionDelay = value; }
		}
		/// <summary>
		/// The number of time to execute this action.
		/// </summary>
		/// <value> Integer value specifying the Action execute count. (Default is 1)</value>
		public int ActionExecutionCount
		{
			get { return m_nActionExecutionCount; }
			set { m_nActionExecutionCount = value; }
		}
		/// <summary>
		/// Name of the application to be executed.
		/// </summary>
		/// <value> value specifying the Action string. </value>
		public string ActionString
		{
			get { return m_sActionString; }    
			set 
			{ 
				// The limit of 512 characters comes to 1024 bytes in UTF-16, the size of the
				// native ActionString field. A null value throws on Length.
				if( value.Length > 512) 
				{
					throw new Exception("ActionString : " + Resources.GetString("ERROR_MAXSTRINGLENGTH"));
				}
				m_sActionString = value; 
			}
		}
		/// <summary>
		/// When to execute the action.
		/// </summary>
		/// <value> LAL_ACTION_WHEN </value>
		public LAL_ACTION_WHEN ActionWhen
		{
			get { return m_ActionWhen; }
			set { m_ActionWhen = value; }
		}
		/// <summary>
		/// User friendly name
		/// </summary>
		/// <value> string specifying the Friendly name. </value>
		public string FriendlyName
		{
			get { return m_sFriendlyName; }
			set 
			{ 
				// The limit of 32 characters comes to 64 bytes in UTF-16, the size of the native
				// FriendlyName field.
				if( value.Length > 32 ) 
				{
					throw new Exception("FriendlyName : " + Resources.GetString("ERROR_MAXSTRINGLENGTH"));
				}
				m_sFriendlyName = value; 
			}
		}
		/// <summary>
		/// Gets a <see cref="Symbol.PowerTools.Action">Action</see> item
		/// </summary>
		/// <param name="index"> zero based value specifting the index of the action in the collection.</param>
		/// <example> This example shows how to access an actionID from the collection.
		/// <code lang="CS">
		///	LAL_ACTION_ID actionID = LandL.Actions[2].ID; // Gets the ID value from the 3rd action.
		///	</code>
		///	</example>
		///	<exception cref= "Symbol.PowerTools Exception">Index out of range. Occurs when index exceeds the array list count.</exception>
		public Action this[int index]
		{
			get
			{
				// An index outside 0 to Length-1 throws from ArrayList.
				return (Action)m_ActionList[index];
			}
		}

		/// <summary>
		/// Gets the number of actions currently registered.
		/// </summary>
		/// <example> This example shows how to get the number of actions in the collection.
		/// <code lang="CS">
		/// int count = LandL.Actions.Length;
		///	</code>
		///	</example>
		public int Length
		{
			get { return m_ActionList.Count; }
		}
		#endregion Public Properties
	}
}
