namespace Symbol.Imaging2.Design
{
	/// <summary>
	/// Exposed to the user
	/// Defines values that can be set from inside the Imaging view designer.  Cannot hold any values that can only be gotten at runtime (not known when creating a view in the designer).
	/// </summary>
	// Binary equality compatibility with Imaging.dll in no version changes.
	public enum BOOL_VALUES : int
	{
		False = 0,
		True = 1,
		/// <summary>
		/// The value 0xff means "leave the device setting as it is" rather than a boolean value.
		/// </summary>
		Default = 0xff
	}

    /// <summary>
    /// Exposed to the user. 
    /// Defines image files supported for writing to storage media.  Can also use images that defaults to those set on the device.
    /// </summary>
    // Binary equality compatibility with Imaging.dll in no version changes.
    public enum FileFormats : int
	{
		TWFF_TIFF = 0,
		TWFF_BMP = 2,
		TWFF_JPEG = 4,
		/// <summary> Raw image data </summary>
		TWFF_DIB = 99,
		/// <summary>
		/// Uses the same 0xff sentinel as BOOL_VALUES.Default; the other values mirror the runtime
		/// FileFormats enum.
		/// </summary>
		Default = 0xff
	}
}
