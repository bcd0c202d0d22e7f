using System;
using System.ComponentModel;

namespace Nevron.Utility
{
	/// <summary>
	/// Licence provider of the components. It grants no licence: GetLicense answers null, or
	/// throws LicenseException when the caller allows exceptions.
	/// </summary>
	public class lII11I1I : LicenseProvider
	{
		public lII11I1I()
		{
		}

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw instance == null ? new LicenseException(type) : new LicenseException(type, instance);

			return null;
		}
	}
}
