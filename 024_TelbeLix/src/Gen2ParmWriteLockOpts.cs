namespace TelbeLix
{
    /// <summary>
    /// Gen2ParmWriteLockOpts enumeration 
    /// </summary>
    public enum Gen2ParmWriteLockOpts : byte
    {
        /// <summary>
        /// Bit 1 (Used privilege password, target bank, Lock/Unlock)
        /// </summary>
        PLockBank = 1,
        /// <summary>
        /// Bit 2 (Used privilege password, target bank, Lock/Unlock) 
        /// </summary>
        UsePLockB = 2,
        /// <summary>
        /// Bit 3 (Used privilege password, target bank, Lock/Unlock)
        /// </summary>
        PwdWrtBank = 3,
        /// <summary>
        /// Bit 4 (Used privilege password, target bank, Lock/Unlock)
        /// </summary>
        UsePwdWB = 4,

        /// <summary>
        /// Bit 5 (Used privilege password, second bank, Lock/Unlock)
        /// </summary>
        PLckBank2 = 5,
        /// <summary>
        /// Bit 6 (Used privilege password, second bank, Lock/Unlock)
        /// </summary>
        UsePLckB2 = 6,
        /// <summary>
        /// Bit 7 (Used privilege password, second bank, Lock/Unlock)
        /// </summary>
        PwdWrtBnk2 = 7,
        /// <summary>
        /// Bit 8 (Used privilege password, second bank, Lock/Unlock)
        /// </summary>
        UsePwdWB2 = 8
    };
}
