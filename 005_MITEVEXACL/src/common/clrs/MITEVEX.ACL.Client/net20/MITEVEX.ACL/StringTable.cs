/*
 * Decodes embedded strings by XOR with a 16-byte key read from a manifest resource, whose name is
 * itself built by XOR. The nested singleton reads the key once, from its static constructor.
 */
using System.IO;
using System.Reflection;

internal sealed class StringTable
{
	public static string DecodeString(string text, int seed)
	{
		return ResourceStrings.Instance.DecodeText(text, seed);
	}

	public static string BuildConstantString()
	{
		char[] chars = "!,\t9".ToCharArray();
		for (int index = chars.Length - 1; index >= 0; index--)
		{
			chars[index] = (char)(chars[index] ^ 91);
		}
		return new string(chars);
	}

	private sealed class ResourceStrings
	{
		private static readonly StringFactory resourceName;

		public static readonly ResourceStrings Instance;

		private byte[] key;

		static ResourceStrings()
		{
			resourceName = new StringFactory(BuildConstantString);
			Instance = new ResourceStrings();
		}

		private ResourceStrings()
		{
			Stream stream = typeof(ResourceStrings).GetTypeInfo().Assembly.GetManifestResourceStream(resourceName());
			if (stream != null)
			{
				key = new byte[16];
				// Only the first 16 bytes become the key; with no stream the key stays null.
				stream.Read(key, 0, key.Length);
			}
		}

		public string DecodeText(string text, int seed)
		{
			char[] chars = text.ToCharArray();
			for (int index = chars.Length - 1; index >= 0; index--)
			{
				// The mask is the key byte picked by the seed's low four bits, ORed with the seed.
				chars[index] = (char)(chars[index] ^ (key[seed & 15] | seed));
			}
			return new string(chars);
		}
	}

	private delegate string StringFactory();
}
