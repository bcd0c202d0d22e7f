using System;

namespace Nevron.UI
{
	/// <summary>
	/// This class serves as a container for methods that gather 
	/// environment specific information - can be extended for Mono!.
	/// So this is a place to extend for OS intercompatibility.
	/// </summary>
	public sealed class NEnvironment
	{
		/// <summary>
		/// True only on the NT platform with major version 5 or later.
		/// </summary>
		public static bool IsWin2KOrLater
		{
			get
			{
				OperatingSystem OS = Environment.OSVersion;
				if (OS.Platform == PlatformID.Win32NT)
				{
					Version ver = OS.Version;
					if (ver.Major >= 5)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
}
