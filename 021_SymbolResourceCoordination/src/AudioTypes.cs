/*
 * Names values ConfigData.AUDIO may report from configuration index 6.
 */
namespace Symbol.ResourceCoordination
{
	/// <summary>
	/// Audiocodec type.
	/// </summary>
	public enum AudioTypes : int
	{
		NONE							= 0x00,
		BEEPER							= 0x01,
		CODEC							= 0x02,
		CODEC_BEEPER					= 0x04,
	}
}
