namespace TelbeLix
{
    /// <summary>
    /// Gen2ParmLockAction enumeration - private (password) and permalock 
    /// actions on memory banks
    /// </summary>
    public enum Gen2ParmLockAction : int
    {
        /// <summary>
        /// Lock Kill Password
        /// </summary>
        KilPwdRW = 512,
        /// <summary>
        /// Lock Kill Permalock 
        /// </summary>
        KilPrmLk = 256,
        /// <summary>
        /// Lock Access Password
        /// </summary>
        AccPwdRW = 128,
        /// <summary>
        /// Lock Access Permalock
        /// </summary>
        AccPrmLk = 64,   
        /// <summary>
        /// Lock EPC memory bank password
        /// </summary>
        EpcPwdRW = 32,
        /// <summary>
        /// Lock EPC permalock
        /// </summary>
        EpcPrmLk = 16,
        /// <summary>
        /// Lock TID memory bank password
        /// </summary>
        TidPwdRW = 8,
        /// <summary>
        /// Lock TID memory bank permalock
        /// </summary>
        TidPrmLk = 4,  
        /// <summary>
        /// Lock User memory bank password
        /// </summary>
        UsrPwdRW = 2,
        /// <summary>
        /// Lock User memory bank permalock
        /// </summary>
        UsrPrmLck = 1,
    };
}
