namespace TelbeLix
{
    /// <summary>
    /// Indicates the tag types supported. 
    /// </summary>
    public enum TagType: int
    {
        /// <summary>
        /// EPC Gen 1 Class 0
        /// </summary>
        EPCClass0,
        /// <summary>
        /// EPC Gen 1 Class 1
        /// </summary>
        EPCClass1,
        /// <summary>
        /// Extended Class 0
        /// </summary>
        EPClass0_PLUS,
        /// <summary>
        /// EPC Gen2 Class 1 
        /// </summary>
        EPCClass1_GEN2,
        /// <summary>
        /// ISO 180006B protocol
        /// </summary>
        ISO180006B,
    }
   
}
