using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace MITEVEX.ACL
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[DebuggerNonUserCode]
	internal class Loader
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager Resources
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager(StringTable.DecodeString("퍚珤線떠뉌", 59872), typeof(Loader).Assembly);
				}

				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string RetailerPublicKey => Resources.GetString(StringTable.DecodeString("닕낃논炩찣", 63379), resourceCulture);

		internal static string ManufacturerPublicKey => Resources.GetString(StringTable.DecodeString("秝龟貫資較", 61408), resourceCulture);

		internal Loader()
		{
		}
	}
}
