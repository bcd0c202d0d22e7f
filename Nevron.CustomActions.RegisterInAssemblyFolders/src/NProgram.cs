/*
 * Entry point of the custom action: builds an installation context from the arguments, then
 * registers or unregisters the Nevron assemblies depending on context.Install, logging each stage.
 */
using Microsoft.Win32;

using Nevron.CustomActions;

namespace Nevron.CustomActions.RegisterInAssemblyFolders
{
	public class NProgram
	{
		private static void Main(string[] args)
		{
			try
			{
				NLog.Instance.AddMessage("Registering in AssemblyFolders");
				NInstallationContext context = NInstallationContextBuilder.FromArgs(args);

				// A null context ends the run after logging an error, and no registry work is
				// done.
				if(context == null)
				{
					NLog.Instance.AddError("Failed to create installation context");
					return;
				}
                
				NRegisterInAssemblyFoldersAction action = new NRegisterInAssemblyFoldersAction();
			
				if (context.Install)
					action.Install(context);
				else
					action.UnInstall(context);
				
				NLog.Instance.AddMessage("End registering in AssemblyFolders");
			}
			finally
			{
				// This runs after the early return or an exception as well, so every queued log
				// entry is written out.
				NLog.Instance.CommitEntriesToLog();
			}
		}
    }
}
