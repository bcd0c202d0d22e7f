/*
 * Answers, through one shared instance, whether the Lite or Standard edition of the UI product is
 * licensed, and remembers the answer per edition. The first call for an edition asks
 * NLicenseManager.Instance.UserInterface for permission to instantiate the type and records
 * licensed or dependent-licensed mode. Later calls for that edition return the cached value
 * whatever type is passed. Other editions are queried on every call.
 */
using System;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// This class represents a proxy to the Nevron UI product in the global NLicenseManager class.
	/// </summary>
	public sealed class NUILicenseManager
	{
		#region Constructor

		private NUILicenseManager()
		{
		}

		static NUILicenseManager()
		{
			Instance = new NUILicenseManager();
		}

		#endregion

		#region Public Methods

		public bool IsLicensed(Type type, EditionType editionType)
		{
			switch(editionType)
			{ 
				case EditionType.Lite:
					if(m_LiteEditionChecked)
						return m_CachedLite;

					// The flag is set before the query. If the request throws, later calls still
					// return the cached default of false.
					m_LiteEditionChecked = true;
					break;
				case EditionType.Standard:
					if(m_StandardEditionChecked)
						return m_CachedStandard;

					m_StandardEditionChecked = true;
                    break;
			}

			NProduct product = NLicenseManager.Instance.UserInterface;

			product.RequestTypeInstantiationPermission(type, PlatformType.Desktop, editionType);

			// Either licensed mode counts as licensed.
			bool licensed = product.LicensedMode || product.DependentLicensedMode;           

			switch(editionType)
			{ 
				case EditionType.Lite:
					m_CachedLite = licensed;
					break;
				case EditionType.Standard:
					m_CachedStandard = licensed;
					break;
			}

			return licensed;
		}
		#endregion

		#region Private Fields

		bool m_LiteEditionChecked;
		bool m_StandardEditionChecked;
		bool m_CachedLite;
		bool m_CachedStandard;

		#endregion

		#region Public Static Fields

		public static readonly NUILicenseManager Instance;

		#endregion
	}
}
