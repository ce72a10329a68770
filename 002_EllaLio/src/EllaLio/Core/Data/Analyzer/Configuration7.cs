
/*
 * Configuration7 parses its config record from raw bytes, and Copy writes that record out and
 * parses it again into a new instance.
 */
namespace EllaLio.Core.Data.Analyzer
{
	public class Configuration7 : VComBindable
	{
		private DataStructs.CONFIGURATION_7 config;

		public Configuration7(byte[] rawData)
		{
			config = FromRawByte<DataStructs.CONFIGURATION_7>(rawData);
		}

		public byte[] ToRawByte()
		{
			return ToRawByte(config);
		}

		public Configuration7 Copy()
		{
			 return new Configuration7(ToRawByte());
		}
    }
}
