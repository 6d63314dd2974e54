/*
 * Holds a single static debug flag shared across the whole process.
 */
namespace Symbol
{
	public class Options
	{
		private static bool m_bDebugMode;
		public static bool DebugMode
		{
			get
			{
				return m_bDebugMode;
			}
			set
			{
				m_bDebugMode = value;
			}
		}
	}
}
