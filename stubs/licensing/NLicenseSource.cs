// Stand-in for the licence source (the vendor's key store and licence service) that the licence
// manager asks. That source is outside code the repository lacks; this stand-in always refuses.
using System;

namespace Nevron.Utility
{
	internal sealed class NLicenseSource
	{
		private NLicenseSource()
		{
		}

		public static bool GrantLicense(string product, Type type, PlatformType platform, EditionType edition)
		{
			return false;
		}
	}
}
