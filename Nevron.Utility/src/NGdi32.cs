/*
 * Lets managed code create, select and delete GDI fonts and brushes and set text drawing on a
 * device context, such as one NHdcWrapper takes from a Graphics.
 */
using System;
using System.Runtime.InteropServices;

namespace Nevron.Utility
{
	/// <summary>
	/// The gdi32 calls the suite makes, as P/Invoke declarations (Windows only).
	/// </summary>
	public sealed class NGdi32
	{
		/// <summary>
		/// Only static members; no instance is ever made.
		/// </summary>
		private NGdi32() { }

		/// <summary>
		/// SetBkMode mode in which text is drawn without filling its background.
		/// </summary>
		public const int TRANSPARENT = 1;
		/// <summary>
		/// lbStyle value for a brush painted from a bitmap, whose handle then goes in lbHatch.
		/// </summary>
		public const uint BS_PATTERN = 3;

		/// <summary>
		/// A class, so that Font.ToLogFont can fill it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public class LOGFONT
		{
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			/// <summary>
			/// A fixed 32-character inline buffer as in the native struct; longer face names are
			/// cut.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct LOGBRUSH
		{
			public uint lbStyle;
			/// <summary>
			/// A COLORREF, red in the low byte, as NUser32.RGB builds it.
			/// </summary>
			public uint lbColor;
			public uint lbHatch;
		}

		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateFontIndirect([In, MarshalAs(UnmanagedType.LPStruct)] LOGFONT lplf);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateBrushIndirect(ref LOGBRUSH lplb);

		/// <summary>
		/// Returns the object selected before, which should be selected back before a created
		/// object is deleted.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("gdi32.dll")]
		public static extern int SetBkMode(IntPtr hdc, int mode);

		[DllImport("gdi32.dll")]
		public static extern int SetTextColor(IntPtr hdc, int color);
	}
}
