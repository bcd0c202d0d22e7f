using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Microsoft.Win32;
using Nevron.CustomActions.RegisterInAssemblyFolders;
using Xunit;

public class NProgramTests
{
	const string Folders = @"Software\Microsoft\.NETFramework\AssemblyFolders";
	const string Prefix = "Nevron.Components.Version.";

	// Mono's registry keeps key names in lower case; names compare without case, as on Windows.

	// A target folder whose bin holds real assemblies (built here with the given versions) and a
	// non-assembly that the Nevron.* filter must skip.
	static string MakeTarget(params string[] nameVersions)
	{
		string target = Path.Combine(Path.GetTempPath(), "ca-" + Guid.NewGuid().ToString("N"));
		string bin = Path.Combine(target, "bin");
		Directory.CreateDirectory(bin);
		foreach(string nv in nameVersions)
		{
			string[] p = nv.Split('=');
			AssemblyName an = new AssemblyName(p[0]) { Version = new Version(p[1]) };
			AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(an, AssemblyBuilderAccess.Save, bin);
			ab.DefineDynamicModule(p[0], p[0] + ".dll");
			ab.Save(p[0] + ".dll");
		}
		File.WriteAllText(Path.Combine(bin, "Other.dll"), "not an assembly");
		return target;
	}

	static string Run(params string[] args)
	{
		string log = Path.GetTempFileName();
		Environment.SetEnvironmentVariable("CUSTOMACTIONS_LOG", log);
		typeof(NProgram).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
		return File.ReadAllText(log);
	}

	static string[] Keys(string version)
	{
		using(RegistryKey k = Registry.LocalMachine.OpenSubKey(Folders))
			return k == null ? new string[0] : k.GetSubKeyNames().Where(n => n.StartsWith(Prefix + version, StringComparison.OrdinalIgnoreCase)).OrderBy(n => n.ToLowerInvariant()).ToArray();
	}

	static string DefaultValue(string key)
	{
		using(RegistryKey k = Registry.LocalMachine.OpenSubKey(Folders + "\\" + key))
			return (string)k.GetValue(null);
	}

	[Fact]
	public void InstallWritesOneKeyPerAssemblyVersion()
	{
		string target = MakeTarget("Nevron.InstA=1.2.0.0", "Nevron.InstB=1.2.0.0", "Nevron.InstC=1.3.4.5");
		string log = Run("install", target, "VS2005");

		string bin = Path.Combine(target, "bin");
		Assert.Equal(new[] { Prefix + "1.2.0.0VS2005", Prefix + "1.3.4.5VS2005" }, Keys("1."), StringComparer.OrdinalIgnoreCase);
		Assert.Equal(bin, DefaultValue(Prefix + "1.2.0.0VS2005"));
		Assert.Equal(bin, DefaultValue(Prefix + "1.3.4.5VS2005"));
		Assert.Contains("Registering assembly [" + bin + "]", log);
		Assert.Contains("End registering in AssemblyFolders", log);
		Assert.DoesNotContain("Error", log);
	}

	[Fact]
	public void UninstallRemovesTheKeys()
	{
		string target = MakeTarget("Nevron.UninstA=2.0.0.0", "Nevron.UninstB=2.1.0.0");
		Run("install", target, "VS2008");
		Assert.Equal(2, Keys("2.").Length);

		string log = Run("uninstall", target, "VS2008");

		Assert.Empty(Keys("2."));
		Assert.Contains("Unregistering assembly [" + Path.Combine(target, "bin") + "]", log);
	}

	[Fact]
	public void BadArgumentsWriteNoKey()
	{
		string target = MakeTarget("Nevron.BadA=3.0.0.0");
		foreach(string[] args in new[] { new string[0], new[] { "install", target }, new[] { "register", target, "VS2005" } })
		{
			string log = Run(args);
			Assert.Contains("Error: Failed to create installation context", log);
			Assert.Empty(Keys("3."));
		}
	}
}
