/*
 * Runs delegates on the thread that owns a Windows Forms control. Each Invoke overload puts a
 * wrapper holding the delegate, and its argument array if it has one, on a shared queue. It then
 * has the control call ControlInvoke, which takes the oldest wrapper and calls it. The queue is
 * used by every caller, so the wrapper that runs is the oldest one, not always the one this caller
 * queued.
 */
namespace TelbeLix
{
    using System;
    using System.Windows.Forms;
    using System.Collections;
    #region Helperclass - ControlInvoker
    internal class ControlInvoker
    {
        #region Region A: Helper class

        #region Class declarations
        //base Method caller class
        abstract class MethodCaller
        {
            /// <summary>
            /// Set by each constructor; ControlInvoke reads it to choose which subclass to cast to
            /// before calling.
            /// </summary>
            public bool HasArguments;
        }

        //Class to call method with parameters
        class MethodCall : MethodCaller
        {
            public MethodCallInvoker invoker;
            public object[] arguments;


            public MethodCall(MethodCallInvoker invoker, object[] arguments)
            {
                this.invoker = invoker;
                this.arguments = arguments;
                this.HasArguments = true;
            }
        }

        //Class to call method with no parameters
        class MethodCallNoArgs : MethodCaller
        {
            public MethodInvoker invoker;

            public MethodCallNoArgs(MethodInvoker invoker)
            {
                this.invoker = invoker;
                this.HasArguments = false;
            }
        }
        #endregion Class declarations

        private Control control;
        /// <summary>
        /// Shared between calling threads and the control's thread; every Enqueue and Dequeue is
        /// done under a lock on this object.
        /// </summary>
        private Queue argumentInvokeList = new Queue();

        public ControlInvoker(Control control)
        {
            this.control = control;
        }
        #endregion Helper class

        #region Public methods

        public void Invoke(MethodCallInvoker invoker, params object[] arguments)
        {
            lock (this.argumentInvokeList)
            {
                this.argumentInvokeList.Enqueue(new MethodCall(invoker, arguments));
            }
            // Control.Invoke waits until ControlInvoke has run on the control's thread, so one
            // queued call has finished before this line returns.
            this.control.Invoke(new EventHandler(ControlInvoke));
            Application.DoEvents();
        }

        public void Invoke(MethodInvoker invoker)
        {
            lock (this.argumentInvokeList)
            {
                this.argumentInvokeList.Enqueue(new MethodCallNoArgs(invoker));
            }            
            this.control.Invoke(new EventHandler(ControlInvoke));
            Application.DoEvents();
        }

        #endregion Public methods

        #region Private methods

        private void ControlInvoke(Object sender, EventArgs e)
        {
            MethodCaller methodCaller;
            lock (this.argumentInvokeList)
            {
                // Dequeue throws if the queue is empty; each run here follows an Enqueue made by
                // one of the Invoke overloads.
                methodCaller = (MethodCaller)this.argumentInvokeList.Dequeue();
            }            
            if (methodCaller.HasArguments)
            {
                MethodCall call = methodCaller as MethodCall;
                call.invoker(call.arguments);
            }
            else
            {
                MethodCallNoArgs call = methodCaller as MethodCallNoArgs;
                call.invoker();
            }
        }

        #endregion Private methods
    }
    #endregion Helper class - ControlInvoker
}
