/*
 * Declares a Text or XML file format, and Export and Import methods that take a path, a name and a
 * format.
 */
using System;



namespace Symbol.Fusion.WLAN
{
	class Config
	{
		internal enum FileFormat
		{
			Text,
			XML
		}

		public Config()
		{
		}

		public void Export(String filePath, String fileName, FileFormat fileFormat)
		{
		}

		public void Import(String filePath, String fileName, FileFormat fileFormat)
		{
		}
	}
}
