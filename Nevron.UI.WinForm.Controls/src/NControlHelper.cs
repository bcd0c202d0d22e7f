/*
 * Wraps two user32 calls for WinForms controls. TrackMouseEvent fills the structure with its own
 * size, the caller's flags and the control's handle, and returns whether the call succeeded.
 * ControlFromPoint finds the window under a screen point and maps it to the control owning it, or
 * null when none does.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// user32 helpers of the skinned frame (Windows only).
internal static class NControlHelper
{
	[StructLayout(LayoutKind.Sequential)]
	struct TRACKMOUSEEVENT
	{
		public int cbSize;
		public uint dwFlags;
		public IntPtr hwndTrack;
		public int dwHoverTime;
	}

	[DllImport("user32.dll")]
	static extern bool TrackMouseEvent(ref TRACKMOUSEEVENT tme);

	[DllImport("user32.dll")]
	static extern IntPtr WindowFromPoint(Point pt);

	internal static bool TrackMouseEvent(Control control, uint flags)
	{
		// Reading Handle creates the control's window handle if it does not exist yet.
		TRACKMOUSEEVENT tme = new TRACKMOUSEEVENT { cbSize = Marshal.SizeOf(typeof(TRACKMOUSEEVENT)), dwFlags = flags, hwndTrack = control.Handle };
		return TrackMouseEvent(ref tme);
	}

	internal static Control ControlFromPoint(Point pt)
	{
		return Control.FromChildHandle(WindowFromPoint(pt));
	}
}
