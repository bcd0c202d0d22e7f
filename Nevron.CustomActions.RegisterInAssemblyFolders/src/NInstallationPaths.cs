namespace Nevron.CustomActions
{
	public class NInstallationPaths
	{
		/// <summary>
		/// The subfolder of the target folder that holds the assemblies.
		/// </summary>
		public const string NevronBin = "bin";
	}
}
