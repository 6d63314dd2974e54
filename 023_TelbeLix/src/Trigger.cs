using System;

namespace TelbeLix
{
    /// <summary>
    /// The handheld's trigger, taken from the shared trigger resource (Symbol.ResourceCoordination):
    /// Connect opens it, EnableTrigger starts the notifications, and each press and release of the
    /// first stage raises TriggerEvent.
    /// </summary>
    internal class Trigger
    {
        private global::Symbol.ResourceCoordination.Trigger trigger_;

        public event TriggerEventHandler TriggerEvent;

        public void Connect()
        {
            if (trigger_ == null)
            {
                trigger_ = new global::Symbol.ResourceCoordination.Trigger();
            }
        }

        public void EnableTrigger()
        {
            trigger_.Stage1Notify += OnStage1Notify;
        }

        public void Disconnect()
        {
            if (trigger_ != null)
            {
                trigger_.Dispose();
                trigger_ = null;
            }
        }

        private void OnStage1Notify(object sender, global::Symbol.ResourceCoordination.TriggerEventArgs e)
        {
            TriggerEventHandler handler = TriggerEvent;
            if (handler != null)
            {
                handler(this, new EmbTriggerEventArgs(e.NewState == global::Symbol.ResourceCoordination.TriggerState.RELEASED
                    ? TriggerState.RELEASED : TriggerState.PRESSED));
            }
        }
    }

    /// <summary>
    /// A trigger press or release.
    /// </summary>
    internal class EmbTriggerEventArgs : EventArgs
    {
        private TriggerState triggerState_;

        public EmbTriggerEventArgs(TriggerState triggerState)
        {
            triggerState_ = triggerState;
        }

        public TriggerState TriggerState
        {
            get { return triggerState_; }
        }
    }
}
