using System;
using System.Runtime.InteropServices;

namespace Nevron.Utility
{
	/// <summary>
	/// Win32 structures shared by the user32/gdi32 declarations (the calls run on Windows only).
	/// </summary>
	public sealed class NWin32
	{
		private NWin32() { }

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct NCCALCSIZE_PARAMS
		{
			public RECT rgc1;
			public RECT rgc2;
			public RECT rgc3;
			public IntPtr lppos;
		}
	}
}
