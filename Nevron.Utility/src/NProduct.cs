using System;

namespace Nevron.Utility
{
	/// <summary>
	/// A product of the suite as the licence manager knows it. A request for permission asks the
	/// licence source; the product is licensed only when the source grants the request.
	/// </summary>
	public class NProduct
	{
		internal NProduct(string name, params NProduct[] including)
		{
			m_Name = name;
			m_Including = including;
		}

		public bool LicensedMode
		{
			get { return m_LicensedMode; }
		}
		/// <summary>
		/// True when a product that includes this one is licensed.
		/// </summary>
		public bool DependentLicensedMode
		{
			get
			{
				foreach (NProduct product in m_Including)
				{
					if (product.LicensedMode)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Asks the licence source whether the type may be used on the platform and edition.
		/// Does not throw: a refused request leaves the product unlicensed.
		/// </summary>
		public void RequestTypeInstantiationPermission(Type type, PlatformType platform, EditionType edition)
		{
			if (NLicenseSource.GrantLicense(m_Name, type, platform, edition))
				m_LicensedMode = true;
		}

		private string m_Name;
		private NProduct[] m_Including;
		private bool m_LicensedMode;
	}
}
