using System;
using System.Runtime.InteropServices;

namespace Nevron.Utility
{
	/// <summary>
	/// The user32 calls the suite makes, as P/Invoke declarations. Mono has no user32: these paths
	/// run on Windows only.
	/// </summary>
	public sealed class NUser32
	{
		private NUser32() { }

		public const int DT_TOP = 0x0;
		public const int DT_LEFT = 0x0;
		public const int DT_CENTER = 0x1;
		public const int DT_RIGHT = 0x2;
		public const int DT_VCENTER = 0x4;
		public const int DT_BOTTOM = 0x8;
		public const int DT_WORDBREAK = 0x10;
		public const int DT_SINGLELINE = 0x20;
		public const int DT_EXPANDTABS = 0x40;
		public const int DT_TABSTOP = 0x80;
		public const int DT_EXTERNALLEADING = 0x200;
		public const int DT_CALCRECT = 0x400;
		public const int DT_NOPREFIX = 0x800;
		public const int DT_PATH_ELLIPSIS = 0x4000;
		public const int DT_END_ELLIPSIS = 0x8000;
		public const int DT_EDITCONTROL = 0x2000;
		public const int DT_RTLREADING = 0x20000;
		public const int DT_WORD_ELLIPSIS = 0x40000;
		public const int DT_HIDEPREFIX = 0x100000;
		public const int DT_PREFIXONLY = 0x200000;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int DrawText(IntPtr hdc, string lpString, int nCount, ref NWin32.RECT lpRect, int uFormat);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hWnd, ref NWin32.RECT lpRect);

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll")]
		static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

		/// <summary>
		/// Places the window above all non-topmost windows without moving, sizing or activating it.
		/// </summary>
		public static bool SetTopMost(IntPtr hWnd)
		{
			// HWND_TOPMOST, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE
			return SetWindowPos(hWnd, new IntPtr(-1), 0, 0, 0, 0, 0x1 | 0x2 | 0x10);
		}

		public static int RGB(byte r, byte g, byte b)
		{
			return r | (g << 8) | (b << 16);
		}

		/// <summary>
		/// The low word, sign-extended (message coordinates may be negative, e.g. -1 for the keyboard).
		/// </summary>
		public static int LoWord(IntPtr value)
		{
			return (short)((long)value & 0xFFFF);
		}

		public static int HiWord(IntPtr value)
		{
			return (short)(((long)value >> 16) & 0xFFFF);
		}
	}
}
