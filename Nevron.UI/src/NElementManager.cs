using System;

namespace Nevron.UI
{
	/// <summary>
	/// The element-wide input slots: the focused element, the element holding the mouse capture and
	/// the deepest element under the mouse.
	/// </summary>
	public sealed class NElementManager
	{
		private NElementManager() { }

		internal static INKeyboardInputElement ms_FocusedElement;
		internal static NMouseInputElement sm_CaptureElement;
		internal static INMouseInputElement s_MouseOverElement_;

		public static INKeyboardInputElement FocusedElement { get { return ms_FocusedElement; } }
		public static INMouseInputElement CaptureElement { get { return sm_CaptureElement; } }
	}
}
