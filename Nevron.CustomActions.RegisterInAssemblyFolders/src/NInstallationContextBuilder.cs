namespace Nevron.CustomActions
{
	public class NInstallationContextBuilder
	{
		/// <summary>
		/// Arguments: install|uninstall &lt;target folder&gt; &lt;VS version&gt;.
		/// Returns null when they are missing or malformed.
		/// </summary>
		public static NInstallationContext FromArgs(string[] args)
		{
			if(args == null || args.Length != 3 || args[1].Length == 0 || args[2].Length == 0)
				return null;

			string mode = args[0].ToLowerInvariant();
			if(mode != "install" && mode != "uninstall")
				return null;

			return new NInstallationContext(mode == "install", args[1], args[2]);
		}
	}
}
