/*
 * Checks that NNodeTreeAttributeConverter can be created and used while the licence manager
 * reports the generic product as unlicensed, and that lII11I1I hands out no licence.
 */
using System.ComponentModel;
using Nevron.Dom;
using Nevron.Utility;
using Xunit;

namespace Nevron.Dom.Tests
{
	public class LicenceTests
	{
		[Fact]
		public void AttributeConverterIsMadeWhileTheProductStaysUnlicensed()
		{
			NNodeTreeAttributeConverter converter = new NNodeTreeAttributeConverter();

			// A new converter's node filter is NTrueFilter, and Convert returns a plain object
			// unchanged.
			Assert.IsType<NTrueFilter>(converter.NodeFilter);
			Assert.False(NLicenseManager.Instance.GenericProduct.LicensedMode);
			Assert.False(NLicenseManager.Instance.GenericProduct.DependentLicensedMode);
			object plain = new object();
			Assert.Same(plain, converter.Convert(plain));
		}

		[Fact]
		public void LicenceProviderRefuses()
		{
			lII11I1I provider = new lII11I1I();

			// With allowExceptions false the provider returns null; with true it throws
			// LicenseException, whether the instance is null or the test object.
			Assert.Null(provider.GetLicense(null, typeof(NNodeTreeAttributeConverter), null, false));
			Assert.Throws<LicenseException>(() => provider.GetLicense(null, typeof(NNodeTreeAttributeConverter), null, true));
			Assert.Throws<LicenseException>(() => provider.GetLicense(null, typeof(NNodeTreeAttributeConverter), this, true));
		}
	}
}
