/*
 * Install and UnInstall both scan the bin folder under the target directory for Nevron.*.dll files
 * and load each one to read its version. They then create or delete one HKLM key per assembly
 * under the .NET Framework AssemblyFolders key. Registering first deletes the key's subkeys, then
 * stores the assembly's folder as the key's default value. A failure for one assembly is logged
 * and the loop goes on. A failure while building the list stops the whole pass and is logged once.
 */
using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;
using System.Reflection;

using Nevron.CustomActions;

namespace Nevron.CustomActions.RegisterInAssemblyFolders
{
	internal class NRegisterInAssemblyFoldersAction : NCustomAction
	{			
		/// <summary>
		/// Prefix only; GetRegistryKey appends the assembly version and the context's VSVersion.
		/// </summary>
		protected static string AssemblyFoldersRegistryKey = @"Software\Microsoft\.NETFramework\AssemblyFolders\Nevron.Components.Version.";
		
		#region Public Methods
		public NRegisterInAssemblyFoldersAction():base()
		{
		}
		#endregion

		#region Overrides
		public override void Install(NInstallationContext context)
		{       
			try
			{
				string targetDir  = System.IO.Path.Combine(context.TargetDir, NInstallationPaths.NevronBin);

				NAssemblyInfo[] assemblyList = BuildAssemblyList(targetDir);

				for(int i = 0 ; i < assemblyList.Length ; i++)
				{
					RegisterAssembly(context, assemblyList[i]);				
				}
			}
            catch(Exception e)
			{
				NLog.Instance.AddError("Register in Assembly Folders failed [" + e.Message + "]");
			}
		}

		public override void UnInstall(NInstallationContext context)
		{
			try
			{
				string targetDir  = System.IO.Path.Combine(context.TargetDir, NInstallationPaths.NevronBin);

				NAssemblyInfo[] assemblyList = BuildAssemblyList(targetDir);

				for(int i = 0 ; i < assemblyList.Length ; i++)
				{
					UnRegisterAssembly(context, assemblyList[i]);				
				}
			}
			catch(Exception e)
			{
				NLog.Instance.AddError("Unregister from Assembly Folders failed [" + e.Message + "]");
			}
		}
		#endregion

        #region Implementation
		/// <summary>
		/// A missing folder or an assembly that fails to load throws here, and the exception
		/// reaches the catch in Install or UnInstall.
		/// </summary>
		private NAssemblyInfo[] BuildAssemblyList(string path)
		{
			DirectoryInfo dir   = new DirectoryInfo(path);
			FileInfo[] files    = dir.GetFiles();
			ArrayList assemblyNames = new ArrayList();
			
			for(int i = 0 ; i < files.Length ; i++)
			{
				FileInfo fileInfo = files[i];
				// The checks are case-sensitive, so a file named "NEVRON.X.DLL" is skipped.
				if(fileInfo.Name.StartsWith("Nevron.") && fileInfo.Extension.EndsWith(".dll"))
				{
					assemblyNames.Add(fileInfo.FullName);
				}
			}

			NAssemblyInfo[] assemblyList = new NAssemblyInfo[assemblyNames.Count];

			for(int i = 0 ; i < assemblyNames.Count ; i++)
			{
				assemblyList[i] = NAssemblyInfo.FromPath((string)assemblyNames[i]);
			}

			return assemblyList;
		}

		private void UnRegisterAssembly(NInstallationContext context, NAssemblyInfo assemblyInfo)
		{
			try
			{
				NLog.Instance.AddMessage("Unregistering assembly [" + assemblyInfo.FilePath + "]");

				string registryKey	= GetRegistryKey(context, assemblyInfo);
                
				// The key is opened only to test that it exists, then closed before it is deleted.
				RegistryKey key		= Registry.LocalMachine.OpenSubKey(registryKey);
				
				if(key != null)
				{
					key.Close();
					// DeleteSubKey fails if the key has children; RegisterAssembly removes them,
					// so a key it wrote has none.
					Registry.LocalMachine.DeleteSubKey(registryKey);
				}
				
				NLog.Instance.AddMessage("End unregistering assembly");
			}
			catch(Exception e)
			{
				NLog.Instance.AddError(e.Message);
			}
		}

		private void RegisterAssembly(NInstallationContext context, NAssemblyInfo assemblyInfo)
		{
			try
			{
                string registryKey = GetRegistryKey(context, assemblyInfo);

				NLog.Instance.AddMessage("Registering assembly [" + assemblyInfo.FilePath + "]");

				// CreateSubKey opens the key for writing if it exists, or creates it.
				RegistryKey key = Registry.LocalMachine.CreateSubKey(registryKey);

				try
				{
					if(key != null)
					{
						string[] subKeyNames = key.GetSubKeyNames();
						foreach(string subkey in subKeyNames)
						{
							key.DeleteSubKey(subkey);
						}
                        
						// A null name sets the default value; FilePath holds the containing
						// folder, not the file.
						key.SetValue(null, assemblyInfo.FilePath);
					}
				}
				finally
				{
                    if(key != null)
						key.Close();
				}
				
				NLog.Instance.AddMessage("End registering assembly");
			}
			catch(Exception e)
			{
				NLog.Instance.AddError(e.Message);
			}
		}

		private string GetRegistryKey(NInstallationContext context, NAssemblyInfo assemblyInfo)
		{
			return AssemblyFoldersRegistryKey + assemblyInfo.Version + context.VSVersion;
		}
		#endregion
	}

	/// <summary>
	/// Read-only data about one loaded assembly; its fields are set only in FromPath.
	/// </summary>
	internal class NAssemblyInfo
	{
		private string m_Name;
		private string m_Version;
		private string m_FileName;
		private string m_FilePath;
		private string m_FullFileName;

		public string Name
		{
			get {return m_Name; }
		}

		public string Version
		{
			get {return m_Version; }
		}

		public string FileName
		{
			get {return m_FileName; }
		}

		public string FilePath
		{
			get {return m_FilePath; }
		}

		public string FullFileName
		{
			get {return m_FullFileName; }
		}

		public static NAssemblyInfo FromPath(string assemblyFileName)
		{
			// LoadFrom loads the assembly into this process so that its name and version can be
			// read.
			Assembly assembly = Assembly.LoadFrom(assemblyFileName);

			if(assembly == null)
				return null;

			AssemblyName an = assembly.GetName();
			NAssemblyInfo result = new NAssemblyInfo();

			result.m_Name		= an.Name;
			result.m_Version	= an.Version.ToString();
			result.m_FileName	= assemblyFileName;
			// The folder that holds the file, so "C:\a\Nevron.X.dll" gives "C:\a".
			result.m_FilePath	= Path.GetDirectoryName(assemblyFileName);
			// FileName and FullFileName both hold the full path exactly as it was passed in.
			result.m_FullFileName = assemblyFileName;
            
			return result;
		}
	}
}
