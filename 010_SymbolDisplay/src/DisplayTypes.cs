/*
 * Enums shared by the display classes. BacklightState values are cast directly to native and
 * registry integers, so OFF must stay 0.
 */
namespace Symbol.Display
{
	///<summary>BacklightState</summary>
	public enum BacklightState
	{
		OFF = 0,
		ON
	}

	///<summary>ChangeType</summary>
    public enum ChangeType
    {
        BACKLIGHT = 0,
        INTENSITY,
        CONTRAST,
    }

	///<summary>Types of devices supported</summary>
	public enum DisplayType
	{
		StandardDisplay = 0,
		SimulatedDisplay = 1,
	}


	///<summary>EventTypes</summary>
    public enum EventTypes
    {
        STATE_CHANGE = 0,
        ERROR,
    }
}
