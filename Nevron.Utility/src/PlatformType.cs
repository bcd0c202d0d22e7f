/*
 * Platforms a licence request names; NProduct passes one to NLicenseSource.GrantLicense.
 */
namespace Nevron.Utility
{
	public enum PlatformType
	{
		DotNet,
		Desktop,
		Windows
	}
}
