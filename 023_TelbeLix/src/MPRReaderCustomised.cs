using System;
using System.Collections.Generic;
using System.Threading;

namespace TelbeLix
{
    /// <summary>
    /// Two-antenna reader that runs each Gen2 operation on antenna 0 and then antenna 1, and can
    /// inventory continuously on a background thread.
    /// </summary>
    internal class MPRReaderCustomised : MPRReader
    {
        /// <summary>
        /// Gates the background thread: set to start or resume reading, reset to park the thread at
        /// its next wait.
        /// </summary>
        private ManualResetEvent commenceReading_ = new ManualResetEvent(false);

        private Thread autonomousReadingThread_;
        /// <summary>
        /// Each queued item is one inventory pass, a two-element array holding the tags from
        /// antenna 0 and antenna 1.
        /// </summary>
        private NotificationQueue<IEnumerable<RFIDTag>[]> tagQueue_ = new NotificationQueue<IEnumerable<RFIDTag>[]>("API Tag Queue", 1000);

        public event AutonomousModeStopEventHandler AutonomousModeStop;

        private bool shutdown_;
        private bool isReadingAutonomously_;

        /// <summary>
        /// Per-antenna arrays indexed by antenna number; all three must keep length 2 to match the
        /// hard-coded antenna loops.
        /// </summary>
        private Gen2Parameters[] gen2Parameters = new Gen2Parameters[2];
        /// <summary>
        /// Last combined settings version used to build the cached inventory command; it starts at
        /// 0, so the first pass rebuilds when the combined version is not 0.
        /// </summary>
        private int[] gen2InventorySettingsVersionNumber = new int[2];
        private MPRFrame[] gen2InventoryCommands = new MPRFrame[2];

        private bool disposed_ = false;

        
        /// <summary>
        /// Iterator that yields nothing; disabled or unanswered antennas report this instead of
        /// null, so callers can always enumerate both slots.
        /// </summary>
        private static IEnumerable<RFIDTag> GetEmptyEnumerator()
        {    
            yield break;
        }

        /// <summary>
        /// Event for handling Antenna Connection Change
        /// </summary>
        public event AntennaConnectionEventHandler AntennaConnectionEvent;

        /// <summary>
        /// Delegate for handling Antenna Connection Change
        /// </summary>
        public delegate void AntennaConnectionEventHandler(Object o, EventArgs args);

        /// <summary>
        /// Turns the antenna's state-change notification into a plain event with this reader as
        /// sender and no state details.
        /// </summary>
        private void AntennaConnectionChangeInternalHanlder(object o, AntennaConfig.ConnectionStateChangeArgs args)
        {
            if(AntennaConnectionEvent != null)
                this.AntennaConnectionEvent(this, new EventArgs());
        }

        public bool IsReadingAutonomously
        {
            get { return isReadingAutonomously_; }
        }

        public NotificationQueue<IEnumerable<RFIDTag>[]> TagQueue
        {
            get { return tagQueue_; }
        }


        /// <summary>
        /// Returns a shallow copy of the array, so callers cannot swap elements, but changes made
        /// through a returned element reach the stored instance.
        /// </summary>
        public Gen2Parameters[] Gen2InventoryParameters
        {
            get { return (Gen2Parameters[])gen2Parameters.Clone(); }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public MPRReaderCustomised()
        {
            
            // Runs before the thread starts, so every antenna has parameters and a change handler
            // before the first inventory.
            for (int i = 0; i < gen2Parameters.Length; i++)
            {
                antennaConfiguration[i].ConnectionStateChanged +=
                    new AntennaConfig.ConnectionStateChangedDelegate(AntennaConnectionChangeInternalHanlder);
                // Defaults for every antenna: all tags, session S0, target A, starting Q of 4.
                gen2Parameters[i] = new Gen2Parameters(Gen2.InventorySelectFlag.All, Gen2.SessionFlag.S0, Gen2.TargetFlag.A, 4);
            }
            // The thread starts right away but blocks on the gate until reading is requested. As a
            // background thread it does not keep the process alive.
            autonomousReadingThread_ = new System.Threading.Thread(autonomousReadingThreadRoutine);
            autonomousReadingThread_.IsBackground = true;
            autonomousReadingThread_.Name = "Autonomous Reading Thread";
            autonomousReadingThread_.Priority = System.Threading.ThreadPriority.Highest;
            autonomousReadingThread_.Start();
        }

        /// <summary>
        /// Dispose of the class
        /// </summary>
        /// <param name="calledByApplication"></param>
        protected override void Dispose(bool calledByApplication)
        {
            // Repeat calls only pass through to the base class; shutdown is signalled once.
            if (! disposed_)
            {
                if (calledByApplication)
                {
                    // Set the flag before releasing the gate so the woken thread sees shutdown and
                    // leaves its loops instead of starting a new pass.
                    shutdown_ = true;
                    commenceReading_.Set();
                }
                disposed_ = true;
            }
            base.Dispose(calledByApplication);
        }

        /// <summary>
        /// Each cycle waits for the gate, inventories until stopped or shut down, then raises
        /// AutonomousModeStop once.
        /// </summary>
        private void autonomousReadingThreadRoutine()
        {
            while (!shutdown_)
            {
                int result = 0;
                string message = string.Empty;
                int errorCode = 0;
                commenceReading_.WaitOne();

                // When buffered data is not kept, tags from the previous run are discarded before
                // a new run begins.
                if (!KeepEventDataInBuffer)
                {
                    tagQueue_.emptyQueue();
                }

                // Set here as well as in startContinuousRead, because an error run leaves the gate
                // reset and the flag false until the next start.
                isReadingAutonomously_ = true;
                try
                {
                    while (isReadingAutonomously_ && !shutdown_)
                    {
                        // Every pass queues a result, including two empty enumerators when nothing
                        // was read.
                        tagQueue_.insert(Gen2Inventory);
                    }
                }
                catch (ReaderException e)
                {
                    // Reset the gate so that after an error the thread waits for a new start
                    // instead of looping straight into the failing call.
                    commenceReading_.Reset();
                    result = -1;
                    message = e.Message;
                    Logger.instance.error(e.Message);
                }
                catch (System.Exception e)
                {
                    commenceReading_.Reset();
                    result = -1;
                    message = e.Message;
                    Logger.instance.error(e.Message);
                }
                finally
                {
                    // Result code: 0 when stopped on request, -1 after an exception, 1 when the
                    // reader is being disposed. The shutdown check runs last, so 1 wins over -1.
                    if (shutdown_)
                    {
                        //  object disposed
                        result = 1;
                    }
                    isReadingAutonomously_ = false;
                    if (AutonomousModeStop != null)
                    {
                        AutonomousModeStop(this, new AutonomousModeStopArgs(result, errorCode, message));
                    }
                }
            }
        }

        /// <summary>
        /// Result, error code and message reported when a continuous-read run ends. The error code
        /// passed in is always 0.
        /// </summary>
        public class AutonomousModeStopArgs : EventArgs
        {
            public readonly int result_;
            public readonly int errorCode_;
            public readonly string message_;

            public AutonomousModeStopArgs(int result, int errorCode, string message)
            {
                result_ = result;
                errorCode_ = errorCode;
                message_ = message;
            }
        }
        public delegate void AutonomousModeStopEventHandler(object o, AutonomousModeStopArgs args);

        /// <summary>
        /// Set the flag before opening the gate, so the inner loop runs as soon as the thread
        /// wakes.
        /// </summary>
        public void startContinuousRead() 
        {
            isReadingAutonomously_ = true;
            commenceReading_.Set();
        }

        /// <summary>
        /// Reset the gate first, so the thread parks at its wait once the current pass ends; the
        /// pass in progress still finishes and is queued.
        /// </summary>
        public void stopContinuousRead()
        {
            commenceReading_.Reset();
            isReadingAutonomously_ = false;
        }

        /// <summary>
        /// Each read runs a full inventory on both antennas; element i holds the tags from antenna
        /// i.
        /// </summary>
        public virtual IEnumerable<RFIDTag>[] Gen2Inventory
        {
            get
            {
                IEnumerable<RFIDTag>[] tags = new IEnumerable<RFIDTag>[2];
                for (byte hook = 0; hook < 2; hook++)
                {
                    // rebuild Gen2 inventory command if settings were changed since last inventory
                    int combinedSettingsVersion = gen2Parameters[hook].VersionNumber + antennaConfiguration[hook].VersionNumber;
                    if (combinedSettingsVersion != gen2InventorySettingsVersionNumber[hook])
                    {
                        gen2InventorySettingsVersionNumber[hook] = combinedSettingsVersion;
                        gen2InventoryCommands[hook] = MPRCommands.buildGen2Inventory(hook, antennaConfiguration[hook].TxPower, gen2Parameters[hook]);
                    }
                    if (antennaConfiguration[hook].IsEnabled)
                    {
                        InventorySummary inventorySummary;
                        MPRMsg response;
                        // Holds comm across send and receive so no other command can interleave
                        // with this inventory exchange.
                        lock (comm)
                        {
                            Execute(gen2InventoryCommands[hook]);
                            // Waits for the inventory reply with a limit of 1000. Null means no
                            // reply, and the command is sent once more before giving up.
                            response = ReceiveInventory_New(hook, 1000, out inventorySummary);
                            if (response == null)
                            {
                                // a second try
                                Execute(gen2InventoryCommands[hook]);
                                response = ReceiveInventory_New(hook, 1000, out inventorySummary);
                                if (response == null)
                                {
                                    // After two missed replies the antenna reports no tags rather
                                    // than throwing; continue moves on to the next antenna.
                                    tags[hook] = GetEmptyEnumerator();
                                    continue;
                                }
                            }
                        }
                        // Uses the parser overload that also takes the channel number when the
                        // summary says extended data is available.
                        if (inventorySummary.ExtendedDataAvailable)
                        {
                            tags[hook] = MPRResponse.parseInventory(System.DateTime.Now, hook, inventorySummary.ChannelNo, response);
                        }
                        else
                        {
                            tags[hook] = MPRResponse.parseInventory(System.DateTime.Now, hook, response);
                        }
                    }
                    else
                    {
                        tags[hook] = GetEmptyEnumerator();
                    }
                }
                return tags;
            }
        }

        /// <summary>
        /// Executes Gen2 inventory only cycle using the reader attributes:
        ///     Sel = ALL/NOT_SL/SL
        ///     Session = S0/S1/S2/S3
        ///     Target = A or B
        /// </summary>
        /// <param name="startingQ">Initial Q value for Q algorithm (not Dynamic Q)</param> 
        /// <returns>List of tags that have finished Gen2 Inventory</returns>        
        public IEnumerable<RFIDTag>[] Gen2InventoryOnly(Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];

            Gen2Parameters parameters = new Gen2Parameters(sel, session, target, startingQ);

            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    retValue[hook] = Gen2InventoryOnly(hook, parameters);
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Executes Gen2 read cycle of the specified TagDataLoc in memory specified by Sel, Session and Target
        ///     SEL - ALL/NOT_SL/SL
        ///     Session (inv flag)  - S0/S1/S2/S3
        ///     Target - A or B
        ///     StartingQ - Value for Q algorith
        ///     
        /// Tag data can be read using the following parameters
        ///     Memory Bank (hex) - 00 (reserved), 01 (EPC), 10 (TID), 11 (USR)
        ///     Word Pointer (hex) - start location of the read process (60h)
        ///     Word Count (hex) - The number of the words to read
        ///     Access password (hex) - 32-Bit password (only for reserved and user memory)
        /// </summary>
        /// <param name="accessPassword">Access Password</param>
        /// <param name="target">Flag  Identifies the inventoried flag to match for tag to participate in inventory round</param>
        /// <param name="session">Selects a session for this inventory command. Tag maintains a separate inventoried flag for each session.</param>
        /// <param name="startingQ">Initial Q value for Q algorithm</param> 
        /// <returns>List of tags that have finished Gen2 Read</returns>
        public virtual IEnumerable<RFIDTag>[] Gen2Read(Gen2.InventorySelectFlag sel, Gen2.SessionFlag session, Gen2.TargetFlag target, byte startingQ, uint accessPassword, Gen2.MemoryBank memBank, ushort wordPointer, byte wordCount)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];

            Gen2ParmRead paramsRead = new Gen2ParmRead(new Gen2Parameters(sel, session, target, startingQ), accessPassword, memBank, wordPointer, wordCount);
            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    retValue[hook] = Gen2Read(hook, paramsRead);
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Executes Gen2 read cycle of the specified TagDataLoc in memory specified by Sel, Session and Target
        ///     SEL - ALL/NOT_SL/SL
        ///     Session (inv flag)  - S0/S1/S2/S3
        ///     Target - A or B
        ///     StartingQ - Value for Q algorith
        /// 
        /// This list of tags that is returned as a result of the call are the Successfully read tags
        /// </summary>
        /// <param name="gen2ReadParameters">Refer to <see cref="Gen2ParmRead"/> for explanation of read parameters</param>
        /// <returns>List of tags that have finished Gen2 Read</returns>
        public virtual IEnumerable<RFIDTag>[] Gen2Read(Gen2ParmRead gen2ReadParameters)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];

            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    retValue[hook] = Gen2Read(hook, gen2ReadParameters);
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Executes the Gen2 Write Operation using the specified parameters. Please refer to <see cref="Gen2ParmWrite"/>
        /// for a list of parameters.
        /// </summary>
        /// <param name="writeParameters">Write Operation attributes</param>
        /// <returns>List of the tags that were successfully written.</returns>
        public virtual IEnumerable<RFIDTag>[] Gen2Write(Gen2ParmWrite writeParameters)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];

            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    retValue[hook] = base.Gen2Write(hook, writeParameters);
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Executes the Gen2 Write Operation using the specified parameters
        /// </summary>
        /// <param name="dataLocation">Described the part of the tag's memory which will be written.</param>
        /// <param name="accessPassword">Access Password used for writing tag</param>
        /// <param name="tagData">Tag data to be written</param>
        /// <returns>List of the tags that were successfully written.</returns>
        public virtual IEnumerable<RFIDTag>[] Gen2Write(TagDataLoc dataLocation, uint accessPassword, byte[] tagData)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];

            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    // Uses each antenna's stored inventory parameters, with no extra write options
                    // and no lock.
                    Gen2ParmWrite parameters = new Gen2ParmWrite(gen2Parameters[hook], accessPassword, dataLocation.MemBank,
                        dataLocation.WordPointer, dataLocation.WordCount, Gen2ParmWriteOpts.None, Gen2ParmWriteLockOpts.None,
                        tagData);

                    retValue[hook] = base.Gen2Write(hook, parameters);
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Executes the Gen2 Write Operation using the specified parameters
        /// </summary>
        /// <param name="gen2Parameters">Inventory parameters used to compile the list of tags to consider for this operation</param>
        /// <param name="dataLocation">Memory bank, data word pointer and size.</param>
        /// <param name="accessPassword">Access Password used for writing tag</param>
        /// <param name="tagData">Tag data to be written</param>
        /// <returns>List of the tags that were successfully written.</returns>
        public virtual IEnumerable<RFIDTag>[] Gen2Write(Gen2Parameters gen2Parameters, TagDataLoc dataLocation, uint accessPassword, byte[] tagData)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];
            // The same caller-supplied inventory parameters are used for both antennas.
            Gen2ParmWrite parameters = new Gen2ParmWrite(gen2Parameters, accessPassword, dataLocation.MemBank,
                    dataLocation.WordPointer, dataLocation.WordCount, Gen2ParmWriteOpts.None, Gen2ParmWriteLockOpts.None, tagData);
            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    retValue[hook] = Gen2Write(hook, parameters);
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Executes a Gen2 Write operation of the given tag ID into the EPC memory bank,
        /// applying the given lock options.
        /// </summary>
        /// <param name="lockOptions">Lock options applied with the write</param>
        /// <param name="accessPassword">Access Password used for writing tag</param>
        /// <param name="tagID">Tag ID of the tags which will be written</param>
        /// <returns>List of the successfully written tags</returns>
        public virtual IEnumerable<RFIDTag>[] Gen2Write(Gen2ParmWriteLockOpts lockOptions, uint accessPassword, byte[] tagID)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];

            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    // Writes the EPC bank from word 2 on. The word count is half the byte length,
                    // so a 12-byte ID gives 6 words; an odd trailing byte is not counted.
                    Gen2ParmWrite parameters = new Gen2ParmWrite(gen2Parameters[hook],
                                        accessPassword,
                                        Gen2.MemoryBank.EPC,
                                        2,
                                        (byte)(tagID.Length/2),
                                        Gen2ParmWriteOpts.None,
                                        lockOptions,
                                        tagID);

                    retValue[hook] = Gen2Write(hook, parameters);
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }


        /// <summary>
        /// Executes the Gen2 Lock Operation using the specified parameters. Please refer to <see cref="Gen2ParmLock"/>
        /// for a list of attributes.
        /// </summary>
        /// <param name="lockParameters">Lock Operation attributes</param>
        /// <returns>List of the tags that were successfully locked.</returns>
        public virtual IEnumerable<RFIDTag>[] Gen2Lock(Gen2ParmLock lockParameters)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];

            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    retValue[hook] = base.Gen2Lock(hook, lockParameters);
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }

        /// <summary>
        /// Executes the Gen2 Kill Operation using the specified parameters
        /// </summary>
        /// <param name="killParameters">Kill Operation attributes</param>
        /// <returns>List of the tags that were successfully killed.</returns>
        public virtual IEnumerable<RFIDTag>[] Gen2Kill(Gen2ParmKill killParameters)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];

            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    retValue[hook] = base.Gen2Kill(hook, killParameters);
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }

        /// <summary>
        ///  method block permo-locks specific tag memory blocks specified within
        ///  block permalock parameters, returns list of RFTag objects in enumerator
        ///  based on tag responses
        /// </summary>
        /// <param name="blockPermaLockParams">block permalock parameters</param>
        /// <returns>Enumerator to RFIDTag objects</returns>
        public virtual IEnumerable<RFIDTag>[] Gen2BlockPermalock(Gen2BlockPermalockParameters blockPermaLockParams)
        {
            IEnumerable<RFIDTag>[] retValue = new IEnumerable<RFIDTag>[2];

            for (byte hook = 0; hook < 2; hook++)
            {
                if (antennaConfiguration[hook].IsEnabled)
                {
                    retValue[hook] = base.Gen2BlockPermalock(hook, blockPermaLockParams);                    
                }
                else
                {
                    retValue[hook] = GetEmptyEnumerator();
                }
            }
            return retValue;
        }

    }
}
