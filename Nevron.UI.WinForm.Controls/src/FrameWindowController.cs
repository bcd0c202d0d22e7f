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
	internal class SystemMenu : PopupMenuBase
	{
		[NonSerialized]
		internal FrameWindowController m_Controller;

		internal static SystemMenu Default = new SystemMenu();

		internal SystemMenu()
		{
			l1I1IlIl1.l1lIIIIl11 = false;
		}

		protected internal override void OnCommandClick(CommandEventArgs args)
		{
			// The frame sees the command first and can mark it handled, in which case none of the
			// default actions below run.
			m_Controller.Frame.OnSysMenuCommand(args);
			if (args.lIl1lllIl)
			{
				return;
			}
			NCommand l1ll1Il1ll = args.l1ll1Il1ll;
			// The ids are the standard WM_SYSCOMMAND values: restore, maximize, close, move, size
			// and minimize. Close, move and size are posted as WM_SYSCOMMAND (274) so that Windows
			// runs its own close, move and size handling after the menu has closed.
			switch (l1ll1Il1ll.m_Properties.lII11l1ll)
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
			// Children are dropped and rebuilt from the frame's SysMenuCommands on every show, so
			// the menu never carries commands from a previous frame. The menu instance is shared
			// through Default.
			l11I1Ill1.DisposeChildren();
			m_Controller = controller;
			UpdateCommandStates();
			if (IsHandleCreated)
			{
				NUser32.SetTopMost(Handle);
			}
			if (m_Controller.Frame is INPaletteProvider iNPaletteProvider)
			{
				ApplyPalette(iNPaletteProvider.Palette);
			}
			// The owner is set before Show so the popup is tied to this frame.
			base.l1l1II11l = m_Controller.Frame;
			Show(pt);
		}

		internal void UpdateCommandStates()
		{
			// This expects an empty collection. ShowAt clears it first; calling this again without
			// clearing would add the commands twice.
			l11I1Ill1.AddRange(m_Controller.Frame.SysMenuCommands);
			int count = l11I1Ill1.Count;
			INFrameControl frame = m_Controller.Frame;
			for (int i = 0; i < count; i++)
			{
				NCommand nCommand = l11I1Ill1[i];
				// The state is reset before each enable rule is applied, so an earlier show cannot
				// leave a state behind.
				nCommand.m_State.m_State = CommandState.Default;
				switch (nCommand.m_Properties.lII11l1ll)
				{
				case 61728:
					// Restore is available in any state except Normal. Maximize needs MaximizeBox
					// and a window that is not already maximized. Size and move are only available
					// in Normal. Close is always available.
					nCommand.l1l1lI1lII = m_Controller.WindowState != FormWindowState.Normal;
					break;
				case 61488:
					nCommand.l1l1lI1lII = m_Controller.WindowState != FormWindowState.Maximized && frame.MaximizeBox;
					break;
				case 61440:
					nCommand.l1l1lI1lII = m_Controller.WindowState == FormWindowState.Normal && frame.Sizable;
					break;
				case 61472:
					nCommand.l1l1lI1lII = m_Controller.WindowState != FormWindowState.Minimized && frame.MinimizeBox;
					break;
				case 61456:
					nCommand.l1l1lI1lII = m_Controller.WindowState == FormWindowState.Normal;
					break;
				case 61536:
					nCommand.l1l1lI1lII = true;
					break;
				}
			}
		}
	}

	internal FormWindowState WindowState;

	internal NFrameAppearance Appearance;

	internal Image CaptionImage;

	[NonSerialized]
	internal Control HostControl;

	[NonSerialized]
	internal INFrameControl Frame;

	[NonSerialized]
	internal Point LastMousePosition;

	[NonSerialized]
	internal IntPtr m_HitTestResult;

	[NonSerialized]
	internal IntPtr WindowHandle;

	[NonSerialized]
	internal Size SmallIconSize;

	[NonSerialized]
	internal Size FrameBorderSize;

	[NonSerialized]
	internal FormWindowState RestoreState;

	[NonSerialized]
	internal Rectangle WindowBounds;

	[NonSerialized]
	internal Rectangle WindowRect;

	[NonSerialized]
	internal Rectangle ClientArea;

	[NonSerialized]
	internal Cursor SavedCursor;

	[NonSerialized]
	internal CaptionToolContainer CaptionBar;

	[NonSerialized]
	internal BitVector32 m_State;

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

	internal FrameWindowController(INFrameControl owner)
	{
		Frame = owner;
		HostControl = (Control)(object)owner;
		// All flags start false. The masks are built once in the static constructor.
		m_State = default(BitVector32);
		WindowState = FormWindowState.Normal;
		CaptionBar = new CaptionToolContainer(this);
		((NUIElementContainer)CaptionBar).AutoLayout = true;
		((NVisualElement)CaptionBar).InvalidateOnLocationChanged = false;
		((NVisualElement)CaptionBar).InvalidateOnResize = false;
	}

	static FrameWindowController()
	{
		CornerGripSize = 10;
		// Each mask is chained from the one before it, so each flag gets its own bit. Inserting a
		// flag means chaining it in at that point of the sequence.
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

	internal void OnWmSize(ref Message m)
	{
		// WM_SIZE wParam values: 0 is restored, 1 is minimized, 2 is maximized. Other values leave
		// WindowState as it is.
		int num = m.WParam.ToInt32();
		switch (num)
		{
		case 2:
			WindowState = FormWindowState.Maximized;
			break;
		case 1:
			// The state in force before minimizing is saved, so that restoring from minimized
			// returns to maximized when the window was maximized.
			RestoreState = WindowState;
			WindowState = FormWindowState.Minimized;
			break;
		case 0:
			if (WindowState == FormWindowState.Minimized)
			{
				// When RestoreState is still Minimized, the result falls back to Normal rather
				// than staying minimized.
				WindowState = ((RestoreState == WindowState) ? FormWindowState.Normal : RestoreState);
			}
			else
			{
				WindowState = FormWindowState.Normal;
			}
			break;
		}
		WindowRect = GetWindowRect();
		// This is computed before WindowBounds is overwritten. It forces a region rebuild only
		// when the size actually changed.
		bool flag = WindowRect.Width != WindowBounds.Width || WindowRect.Height != WindowBounds.Height;
		WindowBounds = new Rectangle(0, 0, WindowRect.Width, WindowRect.Height);
		// The client area is the window rect minus the four Appearance insets. For example, an 800
		// px wide window with 4 px insets on both sides gives a width of 792.
		int num2 = WindowRect.Width - (Appearance.l1lIIIll11 + Appearance.l1lI111lII);
		int num3 = WindowRect.Height - (Appearance.lI1I1IlI1 + Appearance.l11llIlII1);
		ClientArea = new Rectangle(Appearance.l1lIIIll11, Appearance.lI1I1IlI1, num2, num3);
		UpdateCaption();
		UpdateRegion(flag);
		// SizeChangedFlag lets RenderFrame paint even while PositionChangingFlag is set. It is
		// cleared straight after the paint.
		m_State[SizeChangedFlag] = true;
		RenderFrame(ref m, nonClientPaint: false);
		m_State[SizeChangedFlag] = false;
		m.Result = IntPtr.Zero;
	}

	internal bool HandleSysCommand(ref Message m)
	{
		int num = m.WParam.ToInt32();
		switch (num)
		{
		// The second value of each pair (61490, 61730) is the double-click caption variant, which
		// Windows sends together with the base command.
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
		// SC_KEYMENU (61696) is swallowed so Alt and keyboard access do not open the native system
		// menu.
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
		m_State[ActiveFlag] = m.WParam.ToInt32() > 0;
		RenderFrame(ref m, nonClientPaint: false);
	}

	internal void OnWmNCHitTest(ref Message m)
	{
		LastMousePosition = Frame.ClientMouse;
		bool flag = WindowState != FormWindowState.Maximized;
		// The caption bar resolves its own hit codes. Border hit testing is skipped when the
		// window is maximized, because a maximized window cannot be resized.
		if (((NBoundableElement)CaptionBar).Bounds.Contains(LastMousePosition))
		{
			m.Result = CaptionBar.l11lllI111(m);
		}
		else if (flag)
		{
			ResolveBorderHitTest(ref m);
		}
		// A zero result would be HTNOWHERE. It is turned into HTCLIENT (1) so every point inside
		// the window is reported as a part of it.
		if (m.Result == IntPtr.Zero)
		{
			m.Result = (IntPtr)1;
		}
		m_HitTestResult = m.Result;
	}

	internal unsafe void OnWmNcCalcSize(ref Message m)
	{
		// When wParam is zero, lParam points to a plain RECT. Otherwise it points to
		// NCCALCSIZE_PARAMS and only the first rectangle is adjusted.
		if (m.WParam == IntPtr.Zero)
		{
			NWin32.RECT rECT = (NWin32.RECT)Marshal.PtrToStructure(m.LParam, typeof(NWin32.RECT));
			rECT.left += Appearance.l1lIIIll11;
			rECT.right -= Appearance.l1lI111lII;
			rECT.top += Appearance.lI1I1IlI1;
			rECT.bottom -= Appearance.l11llIlII1;
			Marshal.StructureToPtr((object)rECT, m.LParam, fDeleteOld: true);
			return;
		}
		int num = Appearance.l1lIIIll11;
		int num2 = Appearance.l1lI111lII;
		int num3 = Appearance.lI1I1IlI1;
		int num4 = Appearance.l11llIlII1;
		if (WindowState == FormWindowState.Maximized)
		{
			if (Frame.IsTopLevel)
			{
				// When maximized, the side and bottom insets are replaced by 3 for top-level
				// windows and 0 for child windows. The top inset is always kept.
				num2 = (num4 = (num = 3));
			}
			else
			{
				num2 = (num4 = (num = 0));
			}
		}
		NWin32.NCCALCSIZE_PARAMS* ptr = (NWin32.NCCALCSIZE_PARAMS*)(void*)m.LParam;
		ptr->rgc1.left += num;
		ptr->rgc1.right -= num2;
		ptr->rgc1.top += num3;
		ptr->rgc1.bottom -= num4;
	}

	internal unsafe void OnWmWindowPosChanging(ref Message m)
	{
		// This flag suppresses RenderFrame until the size or move loop exits or a WM_SIZE paints.
		m_State[PositionChangingFlag] = true;
		NWin32.RECT* ptr = (NWin32.RECT*)(void*)m.LParam;
		Rectangle r = Rectangle.FromLTRB(ptr->left, ptr->top, ptr->right, ptr->bottom);
		ApplyMinimumSize(ref r, m);
		ptr->left = r.Left;
		ptr->right = r.Right;
		ptr->top = r.Top;
		ptr->bottom = r.Bottom;
	}

	internal void OnWmEnterMenuLoop(ref Message m)
	{
		m_State[SizeMoveActiveFlag] = true;
	}

	internal bool OnWmNcLButtonDown(ref Message m)
	{
		Point point = LastMousePosition;
		// A press that is not on an enabled caption button goes to the caption icon, which opens
		// the system menu. Anywhere else returns false so the default handling, such as dragging,
		// can run.
		if (!(((NToolItemContainer)CaptionBar).ItemFromPoint(point) is NFrameCaptionButton { Enabled: not false } nFrameCaptionButton))
		{
			Rectangle imageRenderBounds = CaptionBar.Content.GetImageRenderBounds();
			if (imageRenderBounds.Contains(point))
			{
				Rectangle rectangle = HostControl.RectangleToScreen(imageRenderBounds);
				ShowSystemMenu(new Point(rectangle.Left - Appearance.l1lIIIll11, rectangle.Bottom - Appearance.lI1I1IlI1));
				return true;
			}
			return false;
		}
		// The flags are TME_CANCEL | TME_NONCLIENT | TME_LEAVE. They cancel non-client leave
		// tracking while this control holds mouse capture.
		NControlHelper.TrackMouseEvent(HostControl, 2147483666u);
		((NMouseInputElement)nFrameCaptionButton).SetCapture();
		((NUIItemBase)nFrameCaptionButton).ItemState = ItemState.Pressed;
		m_State[CaptionCaptureFlag] = true;
		HostControl.Capture = true;
		Frame.InvalidateFrame();
		return true;
	}

	internal bool OnWmNcLButtonUp(ref Message m)
	{
		// While the control holds capture, LastMousePosition is stale because no hit test runs, so
		// the cursor is read directly.
		Point point = (m_State[CaptionCaptureFlag] ? GetMouseInControl() : LastMousePosition);
		object captureElement = NElementManager.CaptureElement;
		NFrameCaptionButton nFrameCaptionButton = captureElement as NFrameCaptionButton;
		NFrameCaptionButton nFrameCaptionButton2 = ((NToolItemContainer)CaptionBar).ItemFromPoint(point) as NFrameCaptionButton;
		// A release outside the pressed button cancels the click: capture is released and the
		// button is drawn normal, but no command runs.
		if (nFrameCaptionButton2 == null || !((NMouseInputElement)nFrameCaptionButton2).IsMouseCaptured)
		{
			if (nFrameCaptionButton != null)
			{
				((NMouseInputElement)nFrameCaptionButton).ReleaseCapture();
				((NUIItemBase)nFrameCaptionButton).ItemState = ItemState.Normal;
				Frame.InvalidateFrame();
			}
			if (nFrameCaptionButton2 != null)
			{
				((NUIItemBase)nFrameCaptionButton2).ItemState = ItemState.Normal;
			}
			return false;
		}
		((NMouseInputElement)nFrameCaptionButton2).ReleaseCapture();
		((NUIItemBase)nFrameCaptionButton2).ItemState = ItemState.Normal;
		Frame.InvalidateFrame();
		OnCaptionButtonClicked(nFrameCaptionButton2);
		return true;
	}

	internal virtual void OnWmNcRButtonDown(ref Message m)
	{
		m_State[SysMenuPendingFlag] = true;
	}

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
		// A right click only arms the menu. The menu opens on the next non-client mouse move, at
		// the cursor position.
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
		object captureElement = NElementManager.CaptureElement;
		if (captureElement is NFrameCaptionButton nFrameCaptionButton)
		{
			Rectangle bounds = ((NBoundableElement)nFrameCaptionButton).Bounds;
			// While pressed, the button shows Pressed only when the cursor is inside it. It shows
			// Hot when the cursor has been dragged off.
			ItemState itemState = (bounds.Contains(point) ? ItemState.Pressed : ItemState.Hot);
			if (itemState != ((NUIItemBase)nFrameCaptionButton).ItemState)
			{
				((NUIItemBase)nFrameCaptionButton).ItemState = itemState;
				Frame.InvalidateFrame();
			}
			return;
		}
		NFrameCaptionButton nFrameCaptionButton2 = ((NToolItemContainer)CaptionBar).FindItem(ItemState.Hot) as NFrameCaptionButton;
		NFrameCaptionButton nFrameCaptionButton3 = ((NToolItemContainer)CaptionBar).ItemFromPoint(point) as NFrameCaptionButton;
		if (nFrameCaptionButton2 != null)
		{
			if (nFrameCaptionButton2 == nFrameCaptionButton3)
			{
				return;
			}
			((NUIItemBase)nFrameCaptionButton2).ItemState = ItemState.Normal;
			if (nFrameCaptionButton3 == null)
			{
				Frame.InvalidateFrame();
				return;
			}
		}
		if (nFrameCaptionButton3 != null && ((NInputElement)nFrameCaptionButton3).Enabled)
		{
			((NUIItemBase)nFrameCaptionButton3).ItemState = ItemState.Hot;
			Frame.InvalidateFrame();
		}
	}

	internal bool TryHandleNcMouseMove(ref Message m)
	{
		if (!m_State[CaptionCaptureFlag])
		{
			return false;
		}
		OnWmNcMouseMove(ref m);
		return true;
	}

	internal bool TryHandleNcLButtonUp(ref Message m)
	{
		if (!m_State[CaptionCaptureFlag])
		{
			return false;
		}
		OnWmNcLButtonUp(ref m);
		HostControl.Capture = false;
		m_State[CaptionCaptureFlag] = false;
		// TME_LEAVE | TME_NONCLIENT re-arms non-client leave tracking, which was cancelled in
		// OnWmNcLButtonDown.
		NControlHelper.TrackMouseEvent(HostControl, 18u);
		return true;
	}

	internal void OnWmNcMouseLeave(ref Message m)
	{
		NFrameCaptionButton nFrameCaptionButton = NElementManager.CaptureElement as NFrameCaptionButton;
		if (nFrameCaptionButton != null)
		{
			((NMouseInputElement)nFrameCaptionButton).ReleaseCapture();
		}
		if (!(((NToolItemContainer)CaptionBar).FindItem(ItemState.Hot) is NFrameCaptionButton nFrameCaptionButton2))
		{
			if (nFrameCaptionButton != null)
			{
				((NUIItemBase)nFrameCaptionButton).ItemState = ItemState.Normal;
				Frame.InvalidateFrame();
			}
		}
		else
		{
			((NUIItemBase)nFrameCaptionButton2).ItemState = ItemState.Normal;
			Frame.InvalidateFrame();
		}
	}

	internal void ResolveBorderHitTest(ref Message m)
	{
		// A frame that is not sizable reports HTBORDER (18) everywhere on the border, so no resize
		// cursor appears.
		if (!Frame.Sizable)
		{
			m.Result = (IntPtr)18;
			return;
		}
		int width = HostControl.Width;
		int height = HostControl.Height;
		// Left strip is HTLEFT (10) and right strip is HTRIGHT (11). Both exclude the caption and
		// bottom bands. There is no top-edge resize.
		Rectangle rectangle = new Rectangle(0, Appearance.lI1I1IlI1, Appearance.l1lIIIll11, height - Appearance.lI1I1IlI1 - Appearance.l11llIlII1);
		if (rectangle.Contains(LastMousePosition))
		{
			m.Result = (IntPtr)10;
			return;
		}
		rectangle = new Rectangle(width - Appearance.l1lI111lII, Appearance.lI1I1IlI1, Appearance.l1lI111lII, height - Appearance.lI1I1IlI1 - Appearance.l11llIlII1);
		if (rectangle.Contains(LastMousePosition))
		{
			m.Result = (IntPtr)11;
			return;
		}
		rectangle = new Rectangle(0, height - Appearance.l11llIlII1, width, Appearance.l11llIlII1);
		if (!rectangle.Contains(LastMousePosition))
		{
			m.Result = (IntPtr)1;
			return;
		}
		// Within CornerGripSize (10) px of either end, the bottom band gives HTBOTTOMLEFT (16) or
		// HTBOTTOMRIGHT (17). Otherwise it gives HTBOTTOM (15).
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
		return new Rectangle(lpRect.left, lpRect.top, lpRect.right - lpRect.left, lpRect.bottom - lpRect.top);
	}

	internal void RenderFrame(ref Message m, bool nonClientPaint)
	{
		// Painting is skipped during a position change unless a WM_SIZE has requested it.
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
			// The renderer is shared through Appearance, so its per-call fields are set, used and
			// cleared under one lock.
			lock (renderer)
			{
				graphics = Graphics.FromHdc(windowDC);
				if (Frame is INPaletteProvider iNPaletteProvider)
				{
					renderer.m_Palette = iNPaletteProvider.Palette;
				}
				else
				{
					renderer.m_Palette = NUIManager.m_Palette;
				}
				renderer.l1l1IIllI1 = CaptionBar.Content.GetRenderCache(graphics);
				renderer.l11llllIl1 = m_State[ActiveFlag];
				renderer.m_Controller = this;
				renderer.l11lIlIII1 = Appearance;
				renderer.Render(graphics);
				renderer.ClearReferencese();
			}
			((IDisposable)graphics).Dispose();
		}
		catch
		{
			if (graphics != null)
			{
				((IDisposable)graphics).Dispose();
			}
		}
		NUser32.ReleaseDC(WindowHandle, windowDC);
	}

	internal void OnCaptionButtonClicked(NFrameCaptionButton button)
	{
		switch (((NUIElementBase)button).Id)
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

	internal void ApplyCreateParams(CreateParams cp)
	{
		// WS_CAPTION is always set. The minimize and maximize boxes, WS_EX_CONTEXTHELP (1024) and
		// WS_EX_TOOLWINDOW (128) follow the frame.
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
		// WS_SYSMENU is always removed, so Windows draws no native system menu or buttons. The
		// themed menu replaces it.
		cp.Style &= -524289;
	}

	internal void AssignHandle(IntPtr handle)
	{
		m_State[HandleAttachedFlag] = true;
		// Subscribing to a static event keeps this instance alive. ReleaseHandle must unsubscribe.
		SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;
		WindowHandle = handle;
		m_State[ActiveFlag] = NUIManager.GetActiveControl() == HostControl;
		UpdateCache();
	}

	internal void ReleaseHandle()
	{
		m_State[HandleAttachedFlag] = false;
		WindowHandle = IntPtr.Zero;
		// Appearance is nulled here, and many members dereference it, so they must not run between
		// ReleaseHandle and the next setup.
		Appearance = null;
		SystemEvents.UserPreferenceChanged -= OnUserPreferenceChanged;
	}

	internal void UpdateCache()
	{
		SmallIconSize = SystemInformation.SmallIconSize;
		FrameBorderSize = SystemInformation.FrameBorderSize;
		// The bitmap is static, so it is shared by all controllers and rebuilt at the current
		// small-icon size whenever any of them updates.
		if (ScratchBitmap != null)
		{
			ScratchBitmap.Dispose();
		}
		ScratchBitmap = new Bitmap(SmallIconSize.Width, SmallIconSize.Height);
		((NUIElementContainer)CaptionBar).SuspendLayout();
		CaptionBar.ButtonSize = Appearance.lI1lllII1;
		((NBoundableElement)CaptionBar).Height = Appearance.lI1I1IlI1;
		NUIItem content = CaptionBar.Content;
		content.Font = Appearance.CaptionFont;
		content.ImageSize = SmallIconSize;
		content.ImageAlign = Appearance.l11llIIl11;
		content.ImageTextRelation = Appearance.l11l1ll1II;
		content.TextAlign = Appearance.l1llIl1lll;
		content.Text = HostControl.Text;
		content.TreatAsOneEntity = Appearance.l11lI11Il1;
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
		CaptionBar.l11l1llIIl();
		((NUIElementContainer)CaptionBar).ResumeLayout(performLayout: true);
	}

	internal void ApplyMinimumSize(ref Rectangle r, Message m)
	{
		Size minimumSize = Frame.MinimumSize;
		// The minimum size is at least the insets plus 1 px, so the client area never collapses to
		// zero. For example, 4+4 insets give a minimum width of 9.
		minimumSize.Width = Math.Max(Appearance.l1lIIIll11 + Appearance.l1lI111lII + 1, minimumSize.Width);
		minimumSize.Height = Math.Max(Appearance.lI1I1IlI1 + Appearance.l11llIlII1 + 1, minimumSize.Height);
		int edge = m.WParam.ToInt32();
		Rectangle windowRect = GetWindowRect();
		switch (edge)
		{
		case 1:
		case 7:
			// Depending on the sizing edge in wParam, the left or top side is pinned so that the
			// opposite edge stays fixed while the size is clamped.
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
		((NBoundableElement)CaptionBar).Bounds = new Rectangle(0, 0, WindowBounds.Width, Appearance.lI1I1IlI1);
	}

	internal void UpdateRegion(bool force)
	{
		// RegionUpdateFlag guards against re-entry, because setting Region can raise messages that
		// call back into this method.
		if (!Appearance.l1lIIIIIIl || (m_State[RegionUpdateFlag] && !force))
		{
			return;
		}
		Region region = Appearance.GetRegion(WindowBounds);
		if (region != null)
		{
			m_State[RegionUpdateFlag] = true;
			Region region2 = HostControl.Region;
			HostControl.Region = region;
			// The previous region is disposed only after the new one is installed.
			region2?.Dispose();
			m_State[RegionUpdateFlag] = false;
		}
	}

	internal void ResetCaption()
	{
	}

	internal bool IsMouseOverFrame()
	{
		Point mousePosition = Control.MousePosition;
		Control parent = HostControl.Parent;
		Control control = NControlHelper.ControlFromPoint(mousePosition);
		Rectangle rectangle;
		if (parent == null)
		{
			rectangle = HostControl.Bounds;
		}
		else
		{
			Control control2 = parent;
			rectangle = control2.RectangleToScreen(HostControl.Bounds);
		}
		// Returns true when the mouse is outside the control or over another window.
		if (!rectangle.Contains(mousePosition) || control != HostControl)
		{
			return true;
		}
		Rectangle rectangle2 = HostControl.ClientRectangle;
		rectangle2 = new Rectangle(Appearance.l1lIIIll11, Appearance.l11ll1llI1 + Appearance.lI1I1IlI1, rectangle2.Width, rectangle2.Height);
		return rectangle2.Contains(mousePosition.X - rectangle.X, mousePosition.Y - rectangle.Y);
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
		// RestoringFlag is set only for the duration of the synchronous ShowWindow call with
		// SW_RESTORE (9).
		m_State[RestoringFlag] = true;
		NUser32.ShowWindow(WindowHandle, 9);
		m_State[RestoringFlag] = false;
	}

	internal virtual void BeginHelpCursor()
	{
		// Capture is taken so the next click anywhere is routed to this control while the help
		// cursor is shown. SavedCursor holds the cursor to put back.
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

	internal Point GetMouseInControl()
	{
		Control parent = HostControl.Parent;
		Rectangle rectangle = HostControl.Bounds;
		if (parent != null)
		{
			rectangle = parent.RectangleToScreen(rectangle);
		}
		Point mousePosition = Control.MousePosition;
		return new Point(mousePosition.X - rectangle.X, mousePosition.Y - rectangle.Y);
	}

	internal bool IsAttached
	{
		get
		{
			// Both a handle and the attached flag are required.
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
