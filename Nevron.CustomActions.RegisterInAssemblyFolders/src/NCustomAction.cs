/*
 * Base for custom actions that must implement both installing and uninstalling from an
 * NInstallationContext.
 */
namespace Nevron.CustomActions
{
	public abstract class NCustomAction
	{
		public abstract void Install(NInstallationContext context);

		public abstract void UnInstall(NInstallationContext context);
	}
}
