/*
 * Extends ThreadSafeQueue with a lowest-priority background thread that raises QueueEvent after
 * new data arrives. onNewData sets an AutoResetEvent; the thread wakes and calls the handlers,
 * which receive only the queue and must read items from it themselves. Because signals coalesce,
 * one wake can follow several enqueues. Disposing from the application wakes the thread and joins
 * it.
 */
using System;
using System.Threading;

namespace TelbeLix
{
    public class NotificationQueue<T> : ThreadSafeQueue<T>
    {
        public void flushQueue()
        {
            emptyQueue();
        }

        public class EventArgs
        {
            NotificationQueue<T> queueObject_;

            public EventArgs(NotificationQueue<T> queueObject)
            {
                queueObject_ = queueObject;
            }

            public NotificationQueue<T> theQueue
            {
                get { return queueObject_; }
            }
        }

        public delegate void QueueEventHandler(Object sender);

        private Boolean disposed_;
        private AutoResetEvent newDataEvent_ = new AutoResetEvent(false);
        private Thread thread_;
        public event QueueEventHandler QueueEvent;

        public NotificationQueue(string name)
        {
            init(name);
        }

        public NotificationQueue(string name, uint initialCapacity)
            : base(initialCapacity)
        {
            init(name);
        }

        public NotificationQueue(string name, uint initialCapacity, uint maximumCapacity)
            : base(initialCapacity, maximumCapacity)
        {
            init(name);
        }

        ~NotificationQueue()
        {
            Dispose(false);
        }

        private void init(string name)
        {
            thread_ = new Thread(new ThreadStart(QueueThread));
            thread_.IsBackground = true;
            thread_.Name = name;
            thread_.Priority = ThreadPriority.Lowest;
            thread_.Start();
        }

        protected override void Dispose(Boolean calledByApplication)
        {
            if (!disposed_)
            {
                try
                {
                    base.Dispose(calledByApplication);
                    if (calledByApplication)
                    {
                        // Wakes the thread so it can check shutdown_ and return, then waits for it
                        // to end; this is skipped from the finalizer, where Join would block the
                        // finalizer thread.
                        newDataEvent_.Set();
                        thread_.Join();
                    }
                    // If anything above throws, the exception is swallowed and disposed_ stays
                    // false, so a later call runs the whole sequence again.
                    disposed_ = true;
                }
                catch (Exception)
                {
                }
            }
        }

        private void QueueThread()
        {
            while (!shutdown_)
            {
                if (newDataEvent_.WaitOne())
                {
                    // Checked again after waking so that the wake sent during dispose does not
                    // raise QueueEvent.
                    if (shutdown_)
                    {
                        return;
                    }
                    if (QueueEvent != null)
                    {
                        QueueEvent(this);
                    }
                }
            }
        }

        protected override void onNewData()
        {
            base.onNewData();
            // Base handling runs first, then the signal; several signals sent before the thread
            // waits again count as one.
            newDataEvent_.Set();
        }
    }
}
