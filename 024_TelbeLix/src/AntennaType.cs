namespace TelbeLix
{
    /// <summary>
    /// Enumeration for differnet antenna types
    /// </summary>
    enum AntennaType:int
    {
        /// <summary>
        /// Unspecified type
        /// </summary>
        Unspecified=0,
        /// <summary>
        /// Antenna with vertical polarisation
        /// Reader or Host shifting doesnt happen in-case of Reader
        /// </summary>
        VertPolarization=1,
        /// <summary>
        /// Antenna with Horizontal polarisation
        /// Reader or Host shifting doesnt happen in-case of Reader
        /// </summary>
       HoriPolarization=2,
        /// <summary>
        /// Antenna with Left circilar polarisation
        /// Reader or Host shifting doesnt happen in-case of Reader
        /// </summary>
        LeftCircularPolarization=3,
        /// <summary>
        /// Antenna with right circilar polarisation
        /// Reader or Host shifting doesnt happen in-case of Reader
        /// </summary>
        RightCircularPolarization=4

    };
}
