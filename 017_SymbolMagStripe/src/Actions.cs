/*
 * Drives a card reader for the generic reader framework: Enable opens the device and builds its
 * version and parameter objects, Read queues a ReaderData and starts a single background thread,
 * and Disable flushes and then closes. The reader's m_PendingReads list is both the shared queue
 * and the lock that orders Flush, Close and the thread's polling. The thread serves the oldest
 * pending read, polling every 50 ms until the device has data, then completes it with SUCCESS.
 * Flush completes queued reads with CANCELED instead, and each completion is stamped in Complete
 * and raised through the reader's read event outside the lock.
 */
using System;
using System.Collections;
using System.Threading;
using Symbol;
using Symbol.Exceptions;

namespace Symbol.MagStripe
{
    /// <summary>
    /// The card reader's actions: enable/disable (MSR_Open/MSR_Close), reads, flush, settings and the PIN block.
    /// Card data arrives by polling: a read thread asks MSR_GetStatus for decoded tracks while reads are
    /// pending, takes the card with MSR_ReadUnbuffer and hands it to the reader's read event.
    /// The simulated device reads counting texts instead.
    /// </summary>
    public class Actions : Symbol.Generic.Actions
    {
        private Reader m_clsReader;
        /// <summary>
        /// Null whenever no read thread is running; Read sets it and the thread clears it, both
        /// under the pending-reads lock, so a Read racing with the thread's exit still starts a new
        /// thread.
        /// </summary>
        private Thread m_ReadThread;
        /// <summary>
        /// Counter touched only by the read thread; it is incremented before use, so the first
        /// simulated text is "1" and the next "2".
        /// </summary>
        private int m_nSimRead;

        public Actions(Reader clsReader)
        {
            m_clsReader = clsReader;
        }

        public override void Enable()
        {
            if (m_clsReader.m_bIsEnabled)
                return;
            if (!m_clsReader.m_bIsSimulated)
                m_clsReader.m_clsMarshal.Open(m_clsReader.m_clsDevice.DeviceName, m_clsReader.m_clsDevice.PortName);
            m_clsReader.m_clsVersion = new Version(m_clsReader);
            m_clsReader.m_clsParameters = new MagStripeParams(m_clsReader);
            m_clsReader.m_bIsEnabled = true;
            m_clsReader.SignalEvent(States.IDLE);
        }

        public override void Disable()
        {
            if (!m_clsReader.m_bIsEnabled)
                return;
            // Flush runs first, so queued reads end as CANCELED; the thread then sees an empty
            // list or the cleared flag on its next pass and exits without polling a closed device.
            Flush();
            lock (m_clsReader.m_PendingReads)
            {
                if (!m_clsReader.m_bIsSimulated)
                    m_clsReader.m_clsMarshal.Close();
                m_clsReader.m_bIsEnabled = false;
            }
            m_clsReader.SignalEvent(States.STOPPED);
        }

        /// <summary>Flushes the reader's buffer and ends every pending read with Results.CANCELED, on the
        /// caller's thread, so it returns on the UI thread too.</summary>
        public override void Flush()
        {
            if (!m_clsReader.m_bIsEnabled)
                return;
            ArrayList reads;
            lock (m_clsReader.m_PendingReads)
            {
                if (!m_clsReader.m_bIsSimulated)
                    m_clsReader.m_clsMarshal.Flush();
                // The list is copied and cleared under the lock but completed after it, so read
                // handlers run without holding the lock the thread needs.
                reads = new ArrayList(m_clsReader.m_PendingReads);
                m_clsReader.m_PendingReads.Clear();
            }
            foreach (ReaderData rd in reads)
                Complete(rd, Results.CANCELED);
        }

        public override void Read(Symbol.Generic.ReaderData clsReaderData)
        {
            if (!m_clsReader.m_bIsEnabled)
                throw new InvalidUsageException("The reader is not enabled, Call Enable() first.");
            // Settings are pushed to the device on every Read; if this throws, nothing has been
            // queued yet.
            m_clsReader.m_clsParameters.SetParameters();
            lock (m_clsReader.m_PendingReads)
            {
                // The same ReaderData object can be pending only once; distinct objects queue in
                // order and are served oldest first.
                if (m_clsReader.m_PendingReads.Contains(clsReaderData))
                    throw new InvalidRequestException("Read already pending");
                m_clsReader.m_PendingReads.Add(clsReaderData);
                if (m_ReadThread == null)
                {
                    m_ReadThread = new Thread(ReadThread);
                    m_ReadThread.IsBackground = true;
                    m_ReadThread.Start();
                }
            }
            m_clsReader.SignalEvent(States.READY);
        }

        public override Symbol.Generic.ReaderData NewReaderData()
        {
            return new ReaderData();
        }

        public override void Dispose()
        {
            Disable();
        }

        internal AccessMagStripeSetting GetParameters()
        {
            AccessMagStripeSetting setting = new AccessMagStripeSetting();
            // In simulation the setting is returned as constructed, with no device round trip;
            // SetParameters likewise does nothing there.
            if (!m_clsReader.m_bIsSimulated)
                m_clsReader.m_clsMarshal.GetSetting(setting);
            return setting;
        }

        internal void SetParameters(AccessMagStripeSetting setting)
        {
            if (!m_clsReader.m_bIsSimulated)
                m_clsReader.m_clsMarshal.SendSetting(setting);
        }

        /// <summary>Asks the card holder for the PIN of the card whose PAN is given; fills the PIN block.</summary>
        public uint GetPINBlock(string sPANData, byte btEncryptionFormat, ushort ushPINEntryTimeout, ref byte[] baEncryptedPINData)
        {
            if (!m_clsReader.m_bIsEnabled)
                throw new InvalidUsageException("The reader is not enabled, Call Enable() first.");
            // Needs only an enabled reader; the return value and the filled buffer come straight
            // from the marshal call.
            return m_clsReader.m_clsMarshal.GetPINBlock(sPANData, btEncryptionFormat, ushPINEntryTimeout, ref baEncryptedPINData);
        }

        private void ReadThread()
        {
            for (;;)
            {
                ReaderData rd;
                string sData = null;
                // The device is polled under the lock, so Flush and Disable's close never meet a poll half done.
                lock (m_clsReader.m_PendingReads)
                {
                    // The exit test and the clearing of m_ReadThread share the lock with Read, so
                    // no request is left queued without a thread.
                    if (m_clsReader.m_PendingReads.Count == 0 || !m_clsReader.m_bIsEnabled)
                    {
                        m_ReadThread = null;
                        break;
                    }
                    rd = (ReaderData)m_clsReader.m_PendingReads[0];
                    if (!m_clsReader.m_bIsSimulated)
                    {
                        bool t1 = false, t2 = false, t3 = false, d1 = false, d2 = false, d3 = false;
                        try
                        {
                            m_clsReader.m_clsMarshal.GetStatus(ref t1, ref t2, ref t3, ref d1, ref d2, ref d3);
                            // Data is taken only when GetStatus sets one of its last three flags;
                            // an OperationFailureException counts as no data, and the poll is
                            // retried.
                            if (d1 || d2 || d3)
                                m_clsReader.m_clsMarshal.ReadUnbuffer(ref sData);
                        }
                        catch (OperationFailureException)
                        {
                            sData = null;
                        }
                        // The read is dequeued inside the same lock as the poll, so a Flush cannot
                        // also complete it as CANCELED.
                        if (sData != null)
                            m_clsReader.m_PendingReads.Remove(rd);
                    }
                }
                if (m_clsReader.m_bIsSimulated)
                {
                    // Simulated reads wait half a second outside the lock, so a Flush can cancel
                    // in the meantime; the recheck below skips a read it took.
                    Thread.Sleep(500);
                    lock (m_clsReader.m_PendingReads)
                    {
                        if (!m_clsReader.m_PendingReads.Contains(rd))
                            continue;           // a flush took it and ended it as canceled
                        m_clsReader.m_PendingReads.Remove(rd);
                    }
                    sData = (++m_nSimRead).ToString();
                }
                else if (sData == null)
                {
                    Thread.Sleep(50);
                    continue;
                }
                rd.m_sText = sData;
                Complete(rd, Results.SUCCESS);
            }
            // When the queue empties while still enabled, the state returns to IDLE; after
            // Disable, the STOPPED state is left as it is.
            if (m_clsReader.m_bIsEnabled)
                m_clsReader.SignalEvent(States.IDLE);
        }

        private void Complete(ReaderData rd, Results result)
        {
            rd.m_Result = result;
            // Device and port are joined by a colon, e.g. device "DEV" on port "PORT" gives
            // "DEV:PORT".
            rd.m_sSource = m_clsReader.m_clsDevice.DeviceName + ":" + m_clsReader.m_clsDevice.PortName;
            rd.m_TimeStamp = DateTime.Now;
            m_clsReader.RaiseReadEvent(rd);
        }
    }
}
