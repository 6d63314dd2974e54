using System;
using System.Threading;

namespace TelbeLix
{
    /// <summary>
    /// A queue that is thread safe - internal functions are synchronized for multi-threaded sharing.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ThreadSafeQueue<T> : IDisposable
    {
        /// <summary>
        /// Nodes form a circular singly linked list. The ring always has one more node than
        /// currentCount_, so one slot stays free to tell full from empty.
        /// </summary>
        private class Node<T2>
        {
            public Node<T2> next_;
            public T2 data_;
        }

        /// <summary>
        /// Inserted data items.
        /// </summary>
        public int Inserted
        {
            get { return inserted_; }
        }

        /// <summary>
        /// Extracted data items.
        /// </summary>
        public int Extracted
        {
            get { return extracted_; }
        }
        
        protected volatile bool shutdown_ = false;

        private bool disposed_ = false;

        /// <summary>
        /// The current number of nodes.
        /// </summary>
        private volatile uint currentCount_ = 0;

        /// <summary>
        /// New data items inserted into the queue
        /// </summary>
        private volatile int inserted_ = 0;

        /// <summary>
        /// The data in the queue that has been extracted for processing
        /// </summary>
        private volatile int extracted_ = 0;

        /// <summary>
        /// The maximum number of nodes the queue may grow to
        /// </summary>
        private uint maxCapacity_;

        /// <summary>
        /// The next position to read data from
        /// </summary>
        private volatile Node<T> readFrom_;

        /// <summary>
        /// The next position to writ data to
        /// </summary>
        private volatile Node<T> writeTo_ = new Node<T>();

        private readonly object writeLock_ = new object();

        private readonly object readLock_ = new object();

        /// <summary>
        /// An event for the queue manager that alerts it when there is new data inserted into the queue
        /// When new data is inserted, the event is set, and the data is processed
        /// When the queue is empty, the event is reset, and the queue manager waits
        /// </summary>
        private ManualResetEvent newDataEvent_ = new ManualResetEvent(true);

        /// <summary>
        /// An event for the queue manager that alerts it when data is removed from the queue
        /// This is to prevent an overflow if the queue is full - the data manager can wait until it's not full
        /// </summary>
        private ManualResetEvent removedDataEvent_ = new ManualResetEvent(true);

        /// <summary>
        /// Creates a queue without an initial capacity
        /// </summary>
        public ThreadSafeQueue()
        {
            init(0, UInt32.MaxValue);
        }

        /// <summary>
        /// Creates a queue with a set inital capacity - preallocates a set amount of space.
        /// </summary>
        /// <param name="initialCapacity"></param>
        public ThreadSafeQueue(uint initialCapacity)
        {
            init(initialCapacity, UInt32.MaxValue);
        }

        /// <summary>
        /// Creates a queue with a set inital capacity and max. 
        /// </summary>
        /// <param name="initialCapacity"></param>
        /// <param name="maxCapacity"></param>
        public ThreadSafeQueue(uint initialCapacity, uint maxCapacity)
        {
            init(initialCapacity, maxCapacity);
        }

        private void init(uint initialCapacity, uint maxCapacity)
        {
            // The cap is raised to at least initialCapacity, so preallocation never runs into it.
            maxCapacity_ = (initialCapacity > maxCapacity) ? initialCapacity : maxCapacity;

            // Start with one node linked to itself, where equal read and write positions mean
            // empty. This node is not counted in currentCount_, so an initialCapacity of 4 gives a
            // five-node ring that holds four items.
            readFrom_ = writeTo_;
            writeTo_.next_ = writeTo_;
            while (currentCount_ < initialCapacity)
            {
                addNode();
            }
        }

        ~ThreadSafeQueue()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool calledByApplication)
        {
            if (!disposed_)
            {
                // Only an explicit Dispose call shuts the queue down and wakes waiters. The
                // finalizer only marks the queue as disposed.
                if (calledByApplication)
                {
                    shutdown();
                }
                disposed_ = true;
            }
        }

        /// <summary>
        /// Splices a new node right after writeTo_. When the queue is full, that is just before
        /// readFrom_, so the new slot opens between the writer and the oldest item without moving
        /// any data. Returns false once currentCount_ reaches maxCapacity_.
        /// </summary>
        private bool addNode()
        {
            if (!atCapacity)
            {
                Node<T> node = new Node<T>();
                node.next_ = writeTo_.next_;
                writeTo_.next_ = node;
                currentCount_++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// When the queue is full, you need to add a new node or wait.
        /// </summary>
        public bool isFull
        {
            get
            {
                // Full means one more write would make the write position meet the read position,
                // which would look the same as empty.
                return (object)writeTo_.next_ == (object)readFrom_;
            }
        }

        /// <summary>
        /// Whether the queue holds no data.
        /// </summary>
        public bool isEmpty
        {
            get
            {
                return (object)writeTo_ == (object)readFrom_;
            }
        }

        /// <summary>
        /// Resets the queue to be empty
        /// </summary>
        public void emptyQueue() //Workaround to keep the semantics of queue empty - threadsafeQueue doesn't have a remove method.
        {
            // Drops unread items by moving the write position back. Inserted and Extracted are
            // left unchanged.
            this.writeTo_ = this.readFrom_;
        }

        /// <summary>
        /// If the queue is at capacity, don't add a new node when it's full - wait it out.
        /// </summary>
        public bool atCapacity
        {
            get
            {
                return (currentCount_ >= maxCapacity_);
            }
        }

        /// <summary>
        /// Insert data into the queue - waits without timeout for room
        /// </summary>
        /// <param name="data"></param>
        public void insert(T data)
        {
            this.insert(data, -1);
        }

        public void insert(T data, int millisecondsTimeout)
        {
            if (shutdown_)
            {
                throw new Exception("Shutdown");
            }
            
            lock (writeLock_)
            {
                // Grow the ring first, and only wait when growth is refused at maxCapacity_.
                if (isFull && !addNode())
                {
                    // Reset before re-checking, so a Set from an extract between the check and the
                    // reset is not lost and the wait does not block for nothing.
                    removedDataEvent_.Reset();
                    if (isFull)
                    {
                        // A timeout of -1 waits forever. The wait result is ignored and fullness
                        // is checked again instead, so a timeout or a shutdown wake-up with still
                        // no room both end in OutOfMemoryException.
                        removedDataEvent_.WaitOne(millisecondsTimeout, false);
                        if (isFull)
                        {
                            throw new OutOfMemoryException("No more room in queue");
                        }
                    }
                }

                writeTo_.data_ = data;
                writeTo_ = writeTo_.next_;
                inserted_++;
            }

            onNewData();
        }

        //if we are at capacity, then forceInsert will push the oldest item in the queue out to make room
        public void forceInsert(T data)
        {
            if (shutdown_)
            {
                throw new Exception("Shutdown");
            }

            lock (writeLock_)
            {
                // Each pass either grows the ring or moves readFrom_ on, which discards the oldest
                // unread item. Discarded items are not counted in Extracted.
                while (isFull)
                {
                    if (!addNode())
                    {
                        // Takes the same read lock that extract takes.
                        lock (readLock_)
                        {
                            readFrom_ = readFrom_.next_;
                        }
                    }
                }
                writeTo_.data_ = data;
                writeTo_ = writeTo_.next_;
                inserted_++;
            }

            onNewData();
        }

        /// <summary>
        /// Extract a piece of data from the queue.
        /// </summary>
        /// <returns>A piece of data of type T - waits without timeout until data is available</returns>
        public T extract()
        {
            return this.extract(-1);
        }

        /// <summary>
        /// Extract data from the queue
        /// </summary>
        /// <param name="millisecondsTimeout">Time to wait for the data</param>
        /// <returns></returns>
        public T extract(int millisecondsTimeout)
        {
            if (shutdown_)
            {
                throw new Exception("Shutdown");
            }

            T retVal;
            lock (readLock_)
            {
                if (isEmpty)
                {
                    // Same reset-then-recheck order as in insert, so a Set from a concurrent
                    // insert is not missed.
                    newDataEvent_.Reset();
                    if (isEmpty && !shutdown_)
                    {
                        newDataEvent_.WaitOne(millisecondsTimeout, false);

                        // shutdown sets this event to wake waiters, so the flag is checked before
                        // the wake-up is treated as new data.
                        if (shutdown_ == true)
                        {
                            throw new Exception("Shutdown");
                        }

                        if (isEmpty)
                        {
                            // Reached on timeout with no data. A timeout of 0 makes extract fail
                            // at once on an empty queue.
                            throw new TimeoutException("No new data");
                        }
                    }
                }
                retVal = readFrom_.data_;
                readFrom_ = readFrom_.next_;
                extracted_++;
            }
            onRemovedData();

            return retVal;
        }

        /// <summary>
        /// Sets the newDataEvent_ so it doesn't have to wait
        /// </summary>
        protected virtual void onNewData()
        {
            newDataEvent_.Set();
        }

        protected virtual void onRemovedData()
        {
            removedDataEvent_.Set();
        }

        /// <summary>
        /// This is called to kill the queue manager - 
        /// it sets the newDataEvent_ so it doesn't block forever on waiting for data
        /// </summary>
        public void shutdown()
        {
            // Setting both events releases threads blocked in insert or extract. Later calls throw
            // at their shutdown_ check.
            shutdown_ = true;
            onNewData();
            onRemovedData();
        }
    }
}
