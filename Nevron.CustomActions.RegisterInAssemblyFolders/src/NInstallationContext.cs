/*
 * Carries the inputs of an install or uninstall custom action: whether it installs, the target
 * directory and the VS version string, all set once in the constructor and read-only after.
 */
namespace Nevron.CustomActions
{
	public class NInstallationContext
	{
		private bool m_Install;
		private string m_TargetDir;
		private string m_VSVersion;

		public NInstallationContext(bool install, string targetDir, string vsVersion)
		{
			m_Install = install;
			m_TargetDir = targetDir;
			m_VSVersion = vsVersion;
		}

		public bool Install
		{
			get { return m_Install; }
		}

		public string TargetDir
		{
			get { return m_TargetDir; }
		}

		public string VSVersion
		{
			get { return m_VSVersion; }
		}
	}
}
