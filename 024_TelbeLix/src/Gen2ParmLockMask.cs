namespace TelbeLix
{
    /// <summary>
    /// Gen2ParmLockMask enumeration - mask of private (password) and
    /// permalock actions to be performed
    /// </summary>
    public enum Gen2ParmLockMask : int
    {
        /// <summary>
        /// Mask Lock Kill Password
        /// </summary>
        KilPwdRW = 512,
        /// <summary>
        /// Mask Lock Kill Permalock 
        /// </summary>
        KilPrmLk = 256,
        /// <summary>
        /// Mask Lock Access Password
        /// </summary>
        AccPwdRW = 128,
        /// <summary>
        /// Mask Lock Access Permalock
        /// </summary>
        AccPrmLk = 64,
        /// <summary>
        /// Mask Lock EPC memory bank password
        /// </summary>
        EpcPwdRW = 32,
        /// <summary>
        /// Mask Lock EPC permalock
        /// </summary>
        EpcPrmLk = 16,
        /// <summary>
        /// Mask Lock TID memory bank password
        /// </summary>
        TidPwdRW = 8,
        /// <summary>
        /// Mask Lock TID memory bank permalock
        /// </summary>
        TidPrmLk = 4,
        /// <summary>
        /// Mask Lock User memory bank password
        /// </summary>
        UsrPwdRW = 2,
        /// <summary>
        /// Mask Lock User memory bank permalock
        /// </summary>
        UsrPrmLck = 1
      };
}
