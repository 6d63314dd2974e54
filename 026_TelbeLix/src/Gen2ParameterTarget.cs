namespace TelbeLix
{
    ///<summary>
    ///Target flag to use while reading. 
    ///</summary>
    public enum Gen2ParameterTarget : byte
    {
        ///<summary>
        ///State A
        ///</summary>
        Bit_A,
        ///<summary>
        ///State B
        ///</summary>
        Bit_B,
    }
}
