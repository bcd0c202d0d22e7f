/*
 * Draws and drives a custom non-client frame for a Control that implements INFrameControl. The
 * host passes window messages to the OnWm* handlers. These keep WindowState, WindowBounds and
 * ClientArea in step with the real window, shrink the non-client area by the Appearance insets,
 * answer hit tests from the caption bar and border bands, and repaint through Appearance.Renderer.
 * Caption mouse handling tracks a captured or hot NFrameCaptionButton and turns a release over the
 * pressed button into a window action. AssignHandle needs Appearance set, because UpdateCache
 * reads it, and nearly every handler reads WindowHandle and Appearance until ReleaseHandle clears
 * them.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Nevron.UI;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls;

internal class FrameWindowController
{
	/// <summary>
	/// Popup filled from Frame.SysMenuCommands each time it opens. The one shared Default instance
	/// is rebound to whichever controller calls ShowAt, so m_Controller describes only the frame
	/// the menu was last shown for.
	/// </summary>
	internal class SystemMenu : PopupMenuBase
	{
		[NonSerialized]
		internal FrameWindowController m_Controller;

		/// <summary>
		/// Every controller reuses this one instance through ShowSystemMenu.
		/// </summary>
		internal static SystemMenu Default = new SystemMenu();

		internal SystemMenu()
		{
			m_Options.ShowImageMargin = false;
		}

		/// <summary>
		/// The frame gets the first chance through OnSysMenuCommand, and setting m_Handled skips
		/// the default action. Otherwise ids 61728, 61488 and 61472 go to the controller's virtual
		/// methods, so subclass overrides apply. Ids 61536, 61456 and 61440 are posted back to the
		/// window as message 274 with the id as wParam, so they are queued rather than handled
		/// inline. Any other id does nothing here.
		/// </summary>
		protected internal override void OnCommandClick(CommandEventArgs args)
		{
			m_Controller.Frame.OnSysMenuCommand(args);
			if (args.m_Handled)
			{
				return;
			}
			switch (args.m_Command.m_Properties.m_Id)
			{
			case 61728:
				m_Controller.OnRestored();
				break;
			case 61488:
				m_Controller.OnMaximized();
				break;
			case 61536:
				NUser32.PostMessage(m_Controller.WindowHandle, 274, (IntPtr)61536, IntPtr.Zero);
				break;
			case 61456:
				NUser32.PostMessage(m_Controller.WindowHandle, 274, (IntPtr)61456, IntPtr.Zero);
				break;
			case 61440:
				NUser32.PostMessage(m_Controller.WindowHandle, 274, (IntPtr)61440, IntPtr.Zero);
				break;
			case 61472:
				m_Controller.Minimize();
				break;
			}
		}

		internal void ShowAt(FrameWindowController controller, Point pt)
		{
			// UpdateCommandStates appends the frame's commands again, so the previous set must be
			// dropped first or the list would grow on each show.
			m_Commands.DisposeChildren();
			m_Controller = controller;
			// Runs after m_Controller is assigned, because the enable rules read that controller's
			// WindowState and frame.
			UpdateCommandStates();
			if (IsHandleCreated)
			{
				NUser32.SetTopMost(Handle);
			}
			if (m_Controller.Frame is INPaletteProvider provider)
			{
				ApplyPalette(provider.Palette);
			}
			m_Owner = m_Controller.Frame;
			Show(pt);
		}

		/// <summary>
		/// Resets each command to CommandState.Default and enables it from the controller's
		/// WindowState and the frame's flags. Example: when Maximized with MaximizeBox true, 61488
		/// is disabled, 61728 is enabled, and 61440 and 61456 are disabled because they need
		/// Normal. Commands with other ids keep their m_Enabled value.
		/// </summary>
		internal void UpdateCommandStates()
		{
			m_Commands.AddRange(m_Controller.Frame.SysMenuCommands);
			int count = m_Commands.Count;
			INFrameControl frame = m_Controller.Frame;
			for (int i = 0; i < count; i++)
			{
				NCommand command = m_Commands[i];
				command.m_State.m_State = CommandState.Default;
				switch (command.m_Properties.m_Id)
				{
				case 61728:
					command.m_Enabled = m_Controller.WindowState != FormWindowState.Normal;
					break;
				case 61488:
					command.m_Enabled = m_Controller.WindowState != FormWindowState.Maximized && frame.MaximizeBox;
					break;
				case 61440:
					command.m_Enabled = m_Controller.WindowState == FormWindowState.Normal && frame.Sizable;
					break;
				case 61472:
					command.m_Enabled = m_Controller.WindowState != FormWindowState.Minimized && frame.MinimizeBox;
					break;
				case 61456:
					command.m_Enabled = m_Controller.WindowState == FormWindowState.Normal;
					break;
				case 61536:
					command.m_Enabled = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// The controller's own record of the state, set from the size message's wParam in OnWmSize and
	/// not read back from the window.
	/// </summary>
	internal FormWindowState WindowState;

	/// <summary>
	/// Supplies the four insets that define the frame thickness, the caption settings and the
	/// renderer. It must be non-null while attached, and ReleaseHandle sets it to null.
	/// </summary>
	internal NFrameAppearance Appearance;

	internal Image CaptionImage;

	[NonSerialized]
	internal Control HostControl;

	[NonSerialized]
	internal INFrameControl Frame;

	/// <summary>
	/// Mouse point in the coordinates of Frame.ClientMouse, taken at hit-test time and reused by
	/// the non-client button handlers.
	/// </summary>
	[NonSerialized]
	internal Point LastMousePosition;

	/// <summary>
	/// Result of the most recent OnWmNCHitTest.
	/// </summary>
	[NonSerialized]
	internal IntPtr m_HitTestResult;

	[NonSerialized]
	internal IntPtr WindowHandle;

	[NonSerialized]
	internal Size SmallIconSize;

	[NonSerialized]
	internal Size FrameBorderSize;

	/// <summary>
	/// State to return to when leaving Minimized. OnWmSize records it on minimize, and the caption
	/// buttons force it to Normal.
	/// </summary>
	[NonSerialized]
	internal FormWindowState RestoreState;

	/// <summary>
	/// Window size placed at origin (0,0). The caption bar, region and renderer work in these
	/// window-relative coordinates.
	/// </summary>
	[NonSerialized]
	internal Rectangle WindowBounds;

	/// <summary>
	/// Screen rectangle from the last GetWindowRect in OnWmSize.
	/// </summary>
	[NonSerialized]
	internal Rectangle WindowRect;

	/// <summary>
	/// WindowBounds shrunk by the four insets.
	/// </summary>
	[NonSerialized]
	internal Rectangle ClientArea;

	[NonSerialized]
	internal Cursor SavedCursor;

	[NonSerialized]
	internal CaptionToolContainer CaptionBar;

	/// <summary>
	/// Flag bits indexed by the static masks below.
	/// </summary>
	[NonSerialized]
	internal BitVector32 m_State;

	/// <summary>
	/// Width in pixels, at each end of the bottom border band, that counts as a corner.
	/// </summary>
	internal static int CornerGripSize;

	internal static int RegionUpdateFlag;

	internal static int PositionChangingFlag;

	internal static int SizeMoveActiveFlag;

	internal static int ActiveFlag;

	internal static int SizeMoveStartedFlag;

	internal static int SizeChangedFlag;

	internal static int SysMenuPendingFlag;

	internal static int HelpCursorFlag;

	internal static int RestoringFlag;

	internal static int CaptionCaptureFlag;

	internal static int ReservedFlag;

	internal static int HandleAttachedFlag;

	internal static Bitmap ScratchBitmap;

	/// <summary>
	/// The cast requires owner to be a Control as well as an INFrameControl. The caption bar lays
	/// itself out but does not invalidate on move or resize, because frame painting is done
	/// explicitly through RenderFrame.
	/// </summary>
	internal FrameWindowController(INFrameControl owner)
	{
		Frame = owner;
		HostControl = (Control)owner;
		m_State = default(BitVector32);
		WindowState = FormWindowState.Normal;
		CaptionBar = new CaptionToolContainer(this);
		CaptionBar.AutoLayout = true;
		CaptionBar.InvalidateOnLocationChanged = false;
		CaptionBar.InvalidateOnResize = false;
	}

	/// <summary>
	/// Each CreateMask(previous) gives the next higher bit, so the twelve flags get distinct bits
	/// 1, 2, 4 and so on up to 2048.
	/// </summary>
	static FrameWindowController()
	{
		CornerGripSize = 10;
		RegionUpdateFlag = BitVector32.CreateMask();
		PositionChangingFlag = BitVector32.CreateMask(RegionUpdateFlag);
		SizeMoveActiveFlag = BitVector32.CreateMask(PositionChangingFlag);
		ActiveFlag = BitVector32.CreateMask(SizeMoveActiveFlag);
		SizeMoveStartedFlag = BitVector32.CreateMask(ActiveFlag);
		SizeChangedFlag = BitVector32.CreateMask(SizeMoveStartedFlag);
		SysMenuPendingFlag = BitVector32.CreateMask(SizeChangedFlag);
		HelpCursorFlag = BitVector32.CreateMask(SysMenuPendingFlag);
		RestoringFlag = BitVector32.CreateMask(HelpCursorFlag);
		CaptionCaptureFlag = BitVector32.CreateMask(RestoringFlag);
		ReservedFlag = BitVector32.CreateMask(CaptionCaptureFlag);
		HandleAttachedFlag = BitVector32.CreateMask(ReservedFlag);
	}

	/// <summary>
	/// wParam 2 sets Maximized, 1 sets Minimized and remembers the prior state, and 0 leaves
	/// Minimized or sets Normal. Other values leave WindowState unchanged, but the rectangles are
	/// still recomputed. Example: an 800x600 window with insets L4 R4 T30 B4 gives a ClientArea of
	/// (4,30,792,566).
	/// </summary>
	internal void OnWmSize(ref Message m)
	{
		switch (m.WParam.ToInt32())
		{
		case 2:
			WindowState = FormWindowState.Maximized;
			break;
		case 1:
			RestoreState = WindowState;
			WindowState = FormWindowState.Minimized;
			break;
		case 0:
			if (WindowState == FormWindowState.Minimized)
			{
				// If RestoreState is itself Minimized, there is nothing to return to, so Normal is
				// used.
				WindowState = ((RestoreState == WindowState) ? FormWindowState.Normal : RestoreState);
			}
			else
			{
				WindowState = FormWindowState.Normal;
			}
			break;
		}
		WindowRect = GetWindowRect();
		// Compared against the previous WindowBounds before it is overwritten. Only a real size
		// change forces UpdateRegion to rebuild the region.
		bool sizeChanged = WindowRect.Width != WindowBounds.Width || WindowRect.Height != WindowBounds.Height;
		WindowBounds = new Rectangle(0, 0, WindowRect.Width, WindowRect.Height);
		int width = WindowRect.Width - (Appearance.LeftInset + Appearance.RightInset);
		int height = WindowRect.Height - (Appearance.TopInset + Appearance.BottomInset);
		ClientArea = new Rectangle(Appearance.LeftInset, Appearance.TopInset, width, height);
		UpdateCaption();
		UpdateRegion(sizeChanged);
		// SizeChangedFlag lets RenderFrame paint even while PositionChangingFlag is set, which
		// would otherwise suppress painting.
		m_State[SizeChangedFlag] = true;
		RenderFrame(ref m, nonClientPaint: false);
		m_State[SizeChangedFlag] = false;
		m.Result = IntPtr.Zero;
	}

	/// <summary>
	/// Returns true when the command is consumed here. 61490 and 61730 are treated like 61488 and
	/// 61728, 61696 is swallowed with no action, and any other id returns false.
	/// </summary>
	internal bool HandleSysCommand(ref Message m)
	{
		switch (m.WParam.ToInt32())
		{
		case 61488:
		case 61490:
			OnMaximized();
			return true;
		case 61472:
			Minimize();
			return true;
		case 61728:
		case 61730:
			OnRestored();
			return true;
		case 61696:
			return true;
		default:
			return false;
		}
	}

	internal void OnWmEnterSizeMove(ref Message m)
	{
		m_State[SizeMoveStartedFlag] = true;
	}

	/// <summary>
	/// Clearing PositionChangingFlag here re-enables RenderFrame after OnWmWindowPosChanging set
	/// it.
	/// </summary>
	internal void OnWmExitSizeMove(ref Message m)
	{
		m_State[SizeMoveStartedFlag] = false;
		m_State[PositionChangingFlag] = false;
		m_State[SizeMoveActiveFlag] = false;
	}

	internal void OnWmNcPaint(ref Message m)
	{
		RenderFrame(ref m, nonClientPaint: true);
	}

	internal void OnWmNcActivate(ref Message m)
	{
		// Any positive wParam counts as active. The repaint then draws the caption in the matching
		// state.
		m_State[ActiveFlag] = m.WParam.ToInt32() > 0;
		RenderFrame(ref m, nonClientPaint: false);
	}

	/// <summary>
	/// The caption bar is tested first, border bands only when not maximized, and a result still
	/// zero becomes 1. Example: in the Maximized state the borders give no resize codes.
	/// </summary>
	internal void OnWmNCHitTest(ref Message m)
	{
		LastMousePosition = Frame.ClientMouse;
		bool resizable = WindowState != FormWindowState.Maximized;
		if (CaptionBar.Bounds.Contains(LastMousePosition))
		{
			m.Result = CaptionBar.GetHitTestCode(m);
		}
		else if (resizable)
		{
			ResolveBorderHitTest(ref m);
		}
		if (m.Result == IntPtr.Zero)
		{
			m.Result = (IntPtr)1;
		}
		m_HitTestResult = m.Result;
	}

	/// <summary>
	/// With wParam zero, lParam is a single RECT shrunk by all four insets. Otherwise the first
	/// rectangle of NCCALCSIZE_PARAMS is shrunk in place.
	/// </summary>
	internal unsafe void OnWmNcCalcSize(ref Message m)
	{
		if (m.WParam == IntPtr.Zero)
		{
			NWin32.RECT rect = (NWin32.RECT)Marshal.PtrToStructure(m.LParam, typeof(NWin32.RECT));
			rect.left += Appearance.LeftInset;
			rect.right -= Appearance.RightInset;
			rect.top += Appearance.TopInset;
			rect.bottom -= Appearance.BottomInset;
			Marshal.StructureToPtr((object)rect, m.LParam, fDeleteOld: true);
			return;
		}
		int left = Appearance.LeftInset;
		int right = Appearance.RightInset;
		int top = Appearance.TopInset;
		int bottom = Appearance.BottomInset;
		// When maximized, the side and bottom insets become 3 for a top-level frame or 0 for a
		// child, while the top inset is kept so the caption area remains.
		if (WindowState == FormWindowState.Maximized)
		{
			if (Frame.IsTopLevel)
			{
				right = bottom = left = 3;
			}
			else
			{
				right = bottom = left = 0;
			}
		}
		NWin32.NCCALCSIZE_PARAMS* parameters = (NWin32.NCCALCSIZE_PARAMS*)(void*)m.LParam;
		parameters->rgc1.left += left;
		parameters->rgc1.right -= right;
		parameters->rgc1.top += top;
		parameters->rgc1.bottom -= bottom;
	}

	/// <summary>
	/// Marks that a position change is in progress, which holds off RenderFrame, then clamps the
	/// incoming rectangle through ApplyMinimumSize and writes it back.
	/// </summary>
	internal unsafe void OnWmWindowPosChanging(ref Message m)
	{
		m_State[PositionChangingFlag] = true;
		NWin32.RECT* rect = (NWin32.RECT*)(void*)m.LParam;
		Rectangle r = Rectangle.FromLTRB(rect->left, rect->top, rect->right, rect->bottom);
		ApplyMinimumSize(ref r, m);
		rect->left = r.Left;
		rect->right = r.Right;
		rect->top = r.Top;
		rect->bottom = r.Bottom;
	}

	internal void OnWmEnterMenuLoop(ref Message m)
	{
		// Only OnWmExitSizeMove clears this flag.
		m_State[SizeMoveActiveFlag] = true;
	}

	/// <summary>
	/// A press on an enabled caption button captures both the button and the host mouse and sets
	/// CaptionCaptureFlag, so later moves and the release go through the TryHandle* methods. A
	/// press on the caption image opens the system menu. Returns false when neither applies.
	/// </summary>
	internal bool OnWmNcLButtonDown(ref Message m)
	{
		Point point = LastMousePosition;
		if (!(CaptionBar.ItemFromPoint(point) is NFrameCaptionButton { Enabled: true } button))
		{
			Rectangle imageRenderBounds = CaptionBar.Content.GetImageRenderBounds();
			if (imageRenderBounds.Contains(point))
			{
				Rectangle screen = HostControl.RectangleToScreen(imageRenderBounds);
				// Places the menu at the image's screen left and bottom, each pulled back by an
				// inset.
				ShowSystemMenu(new Point(screen.Left - Appearance.LeftInset, screen.Bottom - Appearance.TopInset));
				return true;
			}
			return false;
		}
		NControlHelper.TrackMouseEvent(HostControl, 2147483666u);
		button.SetCapture();
		button.ItemState = ItemState.Pressed;
		m_State[CaptionCaptureFlag] = true;
		HostControl.Capture = true;
		Frame.InvalidateFrame();
		return true;
	}

	/// <summary>
	/// While caption capture is held, the point comes from the live cursor; otherwise it comes from
	/// the last hit test. A click fires only when the release lands on a button that still holds
	/// capture. Otherwise any captured button is released and reset, and false is returned.
	/// </summary>
	internal bool OnWmNcLButtonUp(ref Message m)
	{
		Point point = (m_State[CaptionCaptureFlag] ? GetMouseInControl() : LastMousePosition);
		NFrameCaptionButton captured = NElementManager.CaptureElement as NFrameCaptionButton;
		NFrameCaptionButton button = CaptionBar.ItemFromPoint(point) as NFrameCaptionButton;
		if (button == null || !button.IsMouseCaptured)
		{
			if (captured != null)
			{
				captured.ReleaseCapture();
				captured.ItemState = ItemState.Normal;
				Frame.InvalidateFrame();
			}
			if (button != null)
			{
				button.ItemState = ItemState.Normal;
			}
			return false;
		}
		button.ReleaseCapture();
		button.ItemState = ItemState.Normal;
		Frame.InvalidateFrame();
		OnCaptionButtonClicked(button);
		return true;
	}

	/// <summary>
	/// Right-click only arms the flag, and the next OnWmNcMouseMove opens the menu at the cursor's
	/// screen position.
	/// </summary>
	internal virtual void OnWmNcRButtonDown(ref Message m)
	{
		m_State[SysMenuPendingFlag] = true;
	}

	/// <summary>
	/// A double-click on the caption image posts 61536 like the menu command does. Elsewhere it
	/// restores a non-Normal window, and in Normal it returns false.
	/// </summary>
	internal bool OnWmNcLButtonDblClk(ref Message m)
	{
		Point point = LastMousePosition;
		if (CaptionBar.Content.GetImageRenderBounds().Contains(point))
		{
			NUser32.PostMessage(WindowHandle, 274, (IntPtr)61536, IntPtr.Zero);
			return true;
		}
		if (WindowState != FormWindowState.Normal)
		{
			OnRestored();
			return true;
		}
		return false;
	}

	internal void OnWmNcMouseMove(ref Message m)
	{
		// A pending menu request is consumed even when Frame.SystemMenu is off, and tracking then
		// continues below.
		if (m_State[SysMenuPendingFlag])
		{
			m_State[SysMenuPendingFlag] = false;
			if (Frame.SystemMenu)
			{
				ShowSystemMenu(Control.MousePosition);
				return;
			}
		}
		Point point = (m_State[CaptionCaptureFlag] ? GetMouseInControl() : LastMousePosition);
		if (NElementManager.CaptureElement is NFrameCaptionButton captured)
		{
			Rectangle bounds = captured.Bounds;
			// While pressed, the button shows Pressed only when the cursor is inside it. It shows
			// Hot when the cursor has been dragged off.
			ItemState state = (bounds.Contains(point) ? ItemState.Pressed : ItemState.Hot);
			if (state != captured.ItemState)
			{
				captured.ItemState = state;
				Frame.InvalidateFrame();
			}
			return;
		}
		// Hot tracking moves the Hot state from the previous button to the one under the cursor
		// and repaints only on a change. Disabled buttons never become Hot.
		NFrameCaptionButton hot = CaptionBar.FindItem(ItemState.Hot) as NFrameCaptionButton;
		NFrameCaptionButton button = CaptionBar.ItemFromPoint(point) as NFrameCaptionButton;
		if (hot != null)
		{
			if (hot == button)
			{
				return;
			}
			hot.ItemState = ItemState.Normal;
			// Moving from a hot button to empty space still needs a repaint to show the cleared
			// state.
			if (button == null)
			{
				Frame.InvalidateFrame();
				return;
			}
		}
		if (button != null && button.Enabled)
		{
			button.ItemState = ItemState.Hot;
			Frame.InvalidateFrame();
		}
	}

	/// <summary>
	/// Acts only while a caption button press is being tracked, so ordinary moves are left to the
	/// caller.
	/// </summary>
	internal bool TryHandleNcMouseMove(ref Message m)
	{
		if (!m_State[CaptionCaptureFlag])
		{
			return false;
		}
		OnWmNcMouseMove(ref m);
		return true;
	}

	/// <summary>
	/// Besides the release logic, ends the press: drops host capture, clears the flag and re-arms
	/// mouse tracking.
	/// </summary>
	internal bool TryHandleNcLButtonUp(ref Message m)
	{
		if (!m_State[CaptionCaptureFlag])
		{
			return false;
		}
		OnWmNcLButtonUp(ref m);
		HostControl.Capture = false;
		m_State[CaptionCaptureFlag] = false;
		NControlHelper.TrackMouseEvent(HostControl, 18u);
		return true;
	}

	/// <summary>
	/// Releases any captured button, then resets the hot button, or the captured one if none is
	/// hot, and repaints.
	/// </summary>
	internal void OnWmNcMouseLeave(ref Message m)
	{
		NFrameCaptionButton captured = NElementManager.CaptureElement as NFrameCaptionButton;
		if (captured != null)
		{
			captured.ReleaseCapture();
		}
		if (!(CaptionBar.FindItem(ItemState.Hot) is NFrameCaptionButton hot))
		{
			if (captured != null)
			{
				captured.ItemState = ItemState.Normal;
				Frame.InvalidateFrame();
			}
		}
		else
		{
			hot.ItemState = ItemState.Normal;
			Frame.InvalidateFrame();
		}
	}

	/// <summary>
	/// A non-sizable frame answers 18 everywhere outside the caption. Otherwise the left band
	/// between the top and bottom insets gives 10 and the right band gives 11. The bottom band
	/// gives 16 or 17 within CornerGripSize of its ends and 15 between them. Anything else gives 1.
	/// Example: width 400 gives 16 at X=5, 17 at X=395 and 15 at X=200.
	/// </summary>
	internal void ResolveBorderHitTest(ref Message m)
	{
		if (!Frame.Sizable)
		{
			m.Result = (IntPtr)18;
			return;
		}
		int width = HostControl.Width;
		int height = HostControl.Height;
		Rectangle band = new Rectangle(0, Appearance.TopInset, Appearance.LeftInset, height - Appearance.TopInset - Appearance.BottomInset);
		if (band.Contains(LastMousePosition))
		{
			m.Result = (IntPtr)10;
			return;
		}
		band = new Rectangle(width - Appearance.RightInset, Appearance.TopInset, Appearance.RightInset, height - Appearance.TopInset - Appearance.BottomInset);
		if (band.Contains(LastMousePosition))
		{
			m.Result = (IntPtr)11;
			return;
		}
		band = new Rectangle(0, height - Appearance.BottomInset, width, Appearance.BottomInset);
		if (!band.Contains(LastMousePosition))
		{
			m.Result = (IntPtr)1;
			return;
		}
		if (LastMousePosition.X <= CornerGripSize)
		{
			m.Result = (IntPtr)16;
		}
		else if (LastMousePosition.X >= width - CornerGripSize)
		{
			m.Result = (IntPtr)17;
		}
		else
		{
			m.Result = (IntPtr)15;
		}
	}

	/// <summary>
	/// Returns Point.Empty when no frame is set.
	/// </summary>
	internal Point PointToClient(Point pt)
	{
		if (Frame == null)
		{
			return Point.Empty;
		}
		return HostControl.PointToClient(pt);
	}

	internal Rectangle GetWindowRect()
	{
		NWin32.RECT lpRect = default(NWin32.RECT);
		NUser32.GetWindowRect(WindowHandle, ref lpRect);
		// Converts the window's screen edges into a Rectangle with width and height.
		return new Rectangle(lpRect.left, lpRect.top, lpRect.right - lpRect.left, lpRect.bottom - lpRect.top);
	}

	/// <summary>
	/// Skips painting during a position change unless called from the size path, when the bounds
	/// are empty, or when no window DC is available. Exceptions from drawing are swallowed, and the
	/// DC is released afterwards in both cases.
	/// </summary>
	internal void RenderFrame(ref Message m, bool nonClientPaint)
	{
		if (m_State[PositionChangingFlag] && !m_State[SizeChangedFlag])
		{
			return;
		}
		if (WindowBounds.Width <= 0 || WindowBounds.Height <= 0)
		{
			return;
		}
		IntPtr windowDC = NUser32.GetWindowDC(WindowHandle);
		if (windowDC == IntPtr.Zero)
		{
			return;
		}
		Graphics graphics = null;
		try
		{
			NFormRenderer renderer = Appearance.Renderer;
			// The renderer's per-call fields are set just before Render and cleared after, so the
			// lock keeps frames that share one renderer from mixing them.
			lock (renderer)
			{
				graphics = Graphics.FromHdc(windowDC);
				if (Frame is INPaletteProvider provider)
				{
					renderer.m_Palette = provider.Palette;
				}
				else
				{
					renderer.m_Palette = NUIManager.m_Palette;
				}
				renderer.m_CaptionCache = CaptionBar.Content.GetRenderCache(graphics);
				renderer.m_Active = m_State[ActiveFlag];
				renderer.m_Controller = this;
				renderer.m_Appearance = Appearance;
				renderer.Render(graphics);
				renderer.ClearReferences();
			}
			graphics.Dispose();
		}
		catch
		{
			if (graphics != null)
			{
				graphics.Dispose();
			}
		}
		NUser32.ReleaseDC(WindowHandle, windowDC);
	}

	/// <summary>
	/// Id 8 toggles minimize, 9 toggles maximize, 20 posts 61536 like the menu does, and 21 starts
	/// the help cursor. Example: 9 while Maximized sets RestoreState to Normal and restores. The
	/// frame is notified afterwards for every id.
	/// </summary>
	internal void OnCaptionButtonClicked(NFrameCaptionButton button)
	{
		switch (button.Id)
		{
		case 8:
			switch (WindowState)
			{
			case FormWindowState.Normal:
			case FormWindowState.Maximized:
				Minimize();
				break;
			case FormWindowState.Minimized:
				RestoreState = FormWindowState.Normal;
				OnRestored();
				break;
			}
			break;
		case 9:
			switch (WindowState)
			{
			case FormWindowState.Normal:
			case FormWindowState.Minimized:
				OnMaximized();
				break;
			case FormWindowState.Maximized:
				RestoreState = FormWindowState.Normal;
				OnRestored();
				break;
			}
			break;
		case 20:
			NUser32.PostMessage(WindowHandle, 274, (IntPtr)61536, IntPtr.Zero);
			break;
		case 21:
			BeginHelpCursor();
			break;
		}
		Frame.OnCaptionButtonClicked(button);
	}

	/// <summary>
	/// Always sets the 12582912 style bits and always clears 524288. Bits 131072 and 65536 and
	/// ExStyle 1024 follow MinimizeBox, MaximizeBox and HelpButton. ExStyle 128 is added for
	/// ToolWindow but never removed here.
	/// </summary>
	internal void ApplyCreateParams(CreateParams cp)
	{
		cp.Style |= 12582912;
		if (Frame.MinimizeBox)
		{
			cp.Style |= 131072;
		}
		else
		{
			cp.Style &= -131073;
		}
		if (Frame.MaximizeBox)
		{
			cp.Style |= 65536;
		}
		else
		{
			cp.Style &= -65537;
		}
		if (Frame.HelpButton)
		{
			cp.ExStyle |= 1024;
		}
		else
		{
			cp.ExStyle &= -1025;
		}
		if (Frame.ToolWindow)
		{
			cp.ExStyle |= 128;
		}
		cp.Style &= -524289;
	}

	/// <summary>
	/// The static SystemEvents subscription holds this controller until ReleaseHandle unsubscribes.
	/// The active flag starts from whether the host is currently the active control.
	/// </summary>
	internal void AssignHandle(IntPtr handle)
	{
		m_State[HandleAttachedFlag] = true;
		SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;
		WindowHandle = handle;
		m_State[ActiveFlag] = NUIManager.GetActiveControl() == HostControl;
		UpdateCache();
	}

	internal void ReleaseHandle()
	{
		m_State[HandleAttachedFlag] = false;
		WindowHandle = IntPtr.Zero;
		Appearance = null;
		SystemEvents.UserPreferenceChanged -= OnUserPreferenceChanged;
	}

	/// <summary>
	/// Rereads the system metrics and rebuilds the static ScratchBitmap, which all controllers
	/// share and which is replaced on every call. Layout is suspended so the caption content and
	/// buttons get one layout pass at the end. This method also runs on every user preference
	/// change.
	/// </summary>
	internal void UpdateCache()
	{
		SmallIconSize = SystemInformation.SmallIconSize;
		FrameBorderSize = SystemInformation.FrameBorderSize;
		if (ScratchBitmap != null)
		{
			ScratchBitmap.Dispose();
		}
		ScratchBitmap = new Bitmap(SmallIconSize.Width, SmallIconSize.Height);
		CaptionBar.SuspendLayout();
		CaptionBar.ButtonSize = Appearance.CaptionButtonSize;
		CaptionBar.Height = Appearance.TopInset;
		NUIItem content = CaptionBar.Content;
		content.Font = Appearance.CaptionFont;
		content.ImageSize = SmallIconSize;
		content.ImageAlign = Appearance.CaptionImageAlign;
		content.ImageTextRelation = Appearance.CaptionImageTextRelation;
		content.TextAlign = Appearance.CaptionTextAlign;
		content.Text = HostControl.Text;
		content.TreatAsOneEntity = Appearance.CaptionTreatAsOneEntity;
		content.TextRenderingHint = Appearance.TextRenderingHint;
		if (Frame.ShowCaptionImage)
		{
			content.Image = Frame.CaptionImage;
		}
		else
		{
			content.Image = null;
		}
		Rectangle windowRect = GetWindowRect();
		WindowBounds = new Rectangle(0, 0, windowRect.Width, windowRect.Height);
		UpdateCaption();
		CaptionBar.UpdateButtons();
		CaptionBar.ResumeLayout(performLayout: true);
	}

	/// <summary>
	/// The minimum is at least the summed insets plus 1 in each dimension. For wParam 1 and 7 X
	/// moves so the right edge stays put, for 3 and 4 both X and Y move, and for 5 only Y moves.
	/// Example: minimum width 200, window right at 900, and a drag to X=750 with width 150 gives
	/// X=min(700,750)=700 and width 200, so the right edge stays at 900.
	/// </summary>
	internal void ApplyMinimumSize(ref Rectangle r, Message m)
	{
		Size minimumSize = Frame.MinimumSize;
		minimumSize.Width = Math.Max(Appearance.LeftInset + Appearance.RightInset + 1, minimumSize.Width);
		minimumSize.Height = Math.Max(Appearance.TopInset + Appearance.BottomInset + 1, minimumSize.Height);
		int edge = m.WParam.ToInt32();
		Rectangle windowRect = GetWindowRect();
		switch (edge)
		{
		case 1:
		case 7:
			r.X = Math.Min(windowRect.Right - minimumSize.Width, r.Left);
			break;
		case 3:
		case 4:
			r.X = Math.Min(windowRect.Right - minimumSize.Width, r.X);
			r.Y = Math.Min(windowRect.Bottom - minimumSize.Height, r.Y);
			break;
		case 5:
			r.Y = Math.Min(windowRect.Bottom - minimumSize.Height, r.Y);
			break;
		}
		r.Width = Math.Max(minimumSize.Width, r.Width);
		r.Height = Math.Max(minimumSize.Height, r.Height);
	}

	internal void UpdateCaption()
	{
		// The caption spans the full window width at the top, as tall as the top inset.
		CaptionBar.Bounds = new Rectangle(0, 0, WindowBounds.Width, Appearance.TopInset);
	}

	/// <summary>
	/// RegionUpdateFlag is set only while the region is swapped, so an unforced call made during
	/// the swap returns early. The old region is disposed after replacement, and a null region
	/// leaves the current one in place.
	/// </summary>
	internal void UpdateRegion(bool force)
	{
		if (!Appearance.ApplyRegion || (m_State[RegionUpdateFlag] && !force))
		{
			return;
		}
		Region region = Appearance.GetRegion(WindowBounds);
		if (region != null)
		{
			m_State[RegionUpdateFlag] = true;
			Region previous = HostControl.Region;
			HostControl.Region = region;
			previous?.Dispose();
			m_State[RegionUpdateFlag] = false;
		}
	}

	internal void ResetCaption()
	{
	}

	/// <summary>
	/// Returns true when the cursor is outside the host's screen bounds or another control is under
	/// it. Otherwise returns whether the cursor falls in the client-sized rectangle offset by
	/// LeftInset and by ClientTopOffset plus TopInset.
	/// </summary>
	internal bool IsMouseOverFrame()
	{
		Point mousePosition = Control.MousePosition;
		Control parent = HostControl.Parent;
		Control underMouse = NControlHelper.ControlFromPoint(mousePosition);
		Rectangle bounds;
		if (parent == null)
		{
			bounds = HostControl.Bounds;
		}
		else
		{
			bounds = parent.RectangleToScreen(HostControl.Bounds);
		}
		if (!bounds.Contains(mousePosition) || underMouse != HostControl)
		{
			return true;
		}
		Rectangle client = HostControl.ClientRectangle;
		client = new Rectangle(Appearance.LeftInset, Appearance.ClientTopOffset + Appearance.TopInset, client.Width, client.Height);
		return client.Contains(mousePosition.X - bounds.X, mousePosition.Y - bounds.Y);
	}

	internal virtual void OnMaximized()
	{
		NUser32.ShowWindow(WindowHandle, 3);
	}

	internal virtual void Minimize()
	{
		NUser32.ShowWindow(WindowHandle, 6);
	}

	internal virtual void OnRestored()
	{
		// The flag is set only while ShowWindow runs, so handlers reached during that call can see
		// that a restore is in progress.
		m_State[RestoringFlag] = true;
		NUser32.ShowWindow(WindowHandle, 9);
		m_State[RestoringFlag] = false;
	}

	/// <summary>
	/// SavedCursor keeps the previous cursor, and HelpCursorFlag marks that help mode is on.
	/// </summary>
	internal virtual void BeginHelpCursor()
	{
		HostControl.Capture = true;
		SavedCursor = HostControl.Cursor;
		HostControl.Cursor = Cursors.Help;
		m_State[HelpCursorFlag] = true;
	}

	internal virtual void ShowSystemMenu(Point location)
	{
		if (Frame.SystemMenu)
		{
			SystemMenu.Default.ShowAt(this, location);
		}
	}

	/// <summary>
	/// Gives the cursor relative to the host's top-left in screen terms, which is window-relative
	/// and so matches the caption bar's coordinates. A host without a parent uses Bounds as already
	/// in screen coordinates.
	/// </summary>
	internal Point GetMouseInControl()
	{
		Control parent = HostControl.Parent;
		Rectangle bounds = HostControl.Bounds;
		if (parent != null)
		{
			bounds = parent.RectangleToScreen(bounds);
		}
		Point mousePosition = Control.MousePosition;
		return new Point(mousePosition.X - bounds.X, mousePosition.Y - bounds.Y);
	}

	/// <summary>
	/// Attached only when both a handle is stored and the flag set by AssignHandle is on.
	/// </summary>
	internal bool IsAttached
	{
		get
		{
			if (WindowHandle == IntPtr.Zero)
			{
				return false;
			}
			return m_State[HandleAttachedFlag];
		}
	}

	private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
	{
		UpdateCache();
	}
}
