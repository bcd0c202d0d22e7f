using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// A form with the suite's skinned frame. On Windows a FrameWindowController paints and drives the
// non-client area; elsewhere (Mono has no user32) the form keeps the standard frame. Sizable
// chooses a sizable or a fixed border: of a tool window for tool windows, else a dialog border.
public class NForm : Form, INFrameControl, INPaletteProvider
{
	internal static readonly bool s_SkinnedFrame = Environment.OSVersion.Platform == PlatformID.Win32NT;

	[NonSerialized]
	internal FrameWindowController m_Controller;
	internal NFrameAppearance m_Appearance;
	internal bool m_ShowCaptionImage = true;

	public NForm()
	{
		if (s_SkinnedFrame)
		{
			m_Appearance = new NFrameAppearance();
			m_Controller = new FrameWindowController(this);
			m_Controller.Appearance = m_Appearance;
		}
	}

	[DefaultValue(true)]
	public bool ShowCaptionImage
	{
		get { return m_ShowCaptionImage; }
		set
		{
			if (m_ShowCaptionImage == value)
				return;
			m_ShowCaptionImage = value;
			if (m_Controller != null && m_Controller.IsAttached)
			{
				m_Controller.UpdateCache();
				InvalidateFrame();
			}
		}
	}

	[DefaultValue(true)]
	public bool Sizable
	{
		get { return FormBorderStyle == FormBorderStyle.Sizable || FormBorderStyle == FormBorderStyle.SizableToolWindow; }
		set
		{
			if (((INFrameControl)this).ToolWindow)
				FormBorderStyle = value ? FormBorderStyle.SizableToolWindow : FormBorderStyle.FixedToolWindow;
			else
				FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedDialog;
		}
	}

	[Browsable(false)]
	public NPalette Palette => NUIManager.Palette;

	protected override CreateParams CreateParams
	{
		get
		{
			CreateParams cp = base.CreateParams;
			// The base constructor asks for CreateParams before the controller exists.
			m_Controller?.ApplyCreateParams(cp);
			return cp;
		}
	}

	public void InvalidateFrame()
	{
		if (m_Controller == null || !m_Controller.IsAttached)
			return;
		Message m = Message.Create(Handle, 133, (IntPtr)1, IntPtr.Zero);
		m_Controller.RenderFrame(ref m, nonClientPaint: true);
	}

	protected virtual void OnSysMenuCommand(CommandEventArgs args)
	{
	}

	protected override void OnHandleCreated(EventArgs e)
	{
		if (m_Controller != null)
		{
			// ReleaseHandle drops the appearance, so it is given again with every handle.
			m_Controller.Appearance = m_Appearance;
			m_Controller.AssignHandle(Handle);
		}
		base.OnHandleCreated(e);
	}

	protected override void OnHandleDestroyed(EventArgs e)
	{
		m_Controller?.ReleaseHandle();
		base.OnHandleDestroyed(e);
	}

	protected override void WndProc(ref Message m)
	{
		FrameWindowController c = m_Controller;
		if (c == null || !c.IsAttached)
		{
			base.WndProc(ref m);
			return;
		}
		switch (m.Msg)
		{
		case 0x000C: // WM_SETTEXT
		case 0x0080: // WM_SETICON: the caption caches the text and the icon
			base.WndProc(ref m);
			c.UpdateCache();
			InvalidateFrame();
			return;
		case 0x0005: // WM_SIZE
			base.WndProc(ref m);
			c.OnWmSize(ref m);
			return;
		case 0x0112: // WM_SYSCOMMAND
			if (c.HandleSysCommand(ref m))
				return;
			break;
		case 0x0231: // WM_ENTERSIZEMOVE
			c.OnWmEnterSizeMove(ref m);
			break;
		case 0x0232: // WM_EXITSIZEMOVE
			c.OnWmExitSizeMove(ref m);
			break;
		case 0x0085: // WM_NCPAINT
			c.OnWmNcPaint(ref m);
			m.Result = IntPtr.Zero;
			return;
		case 0x0086: // WM_NCACTIVATE: TRUE lets the activation change; the default would paint the standard caption
			c.OnWmNcActivate(ref m);
			m.Result = (IntPtr)1;
			return;
		case 0x0084: // WM_NCHITTEST
			c.OnWmNCHitTest(ref m);
			return;
		case 0x0083: // WM_NCCALCSIZE
			c.OnWmNcCalcSize(ref m);
			m.Result = IntPtr.Zero;
			return;
		case 0x0214: // WM_SIZING: lParam is the drag RECT, wParam the edge
			c.OnWmWindowPosChanging(ref m);
			m.Result = (IntPtr)1;
			return;
		case 0x0211: // WM_ENTERMENULOOP
			c.OnWmEnterMenuLoop(ref m);
			break;
		case 0x00A1: // WM_NCLBUTTONDOWN
			if (c.OnWmNcLButtonDown(ref m))
				return;
			break;
		case 0x00A2: // WM_NCLBUTTONUP
			if (c.OnWmNcLButtonUp(ref m))
				return;
			break;
		case 0x00A3: // WM_NCLBUTTONDBLCLK
			if (c.OnWmNcLButtonDblClk(ref m))
				return;
			break;
		case 0x00A4: // WM_NCRBUTTONDOWN
			c.OnWmNcRButtonDown(ref m);
			return;
		case 0x00A0: // WM_NCMOUSEMOVE
			c.OnWmNcMouseMove(ref m);
			break;
		case 0x02A2: // WM_NCMOUSELEAVE
			c.OnWmNcMouseLeave(ref m);
			break;
		case 0x0200: // WM_MOUSEMOVE while a caption button holds the capture
			if (c.TryHandleNcMouseMove(ref m))
				return;
			break;
		case 0x0202: // WM_LBUTTONUP
			if (c.TryHandleNcLButtonUp(ref m))
				return;
			break;
		case 0x0201: // WM_LBUTTONDOWN in help mode (after the help caption button) asks for help at the point
			if (c.m_State[FrameWindowController.HelpCursorFlag])
			{
				c.m_State[FrameWindowController.HelpCursorFlag] = false;
				Capture = false;
				Cursor = c.SavedCursor;
				OnHelpRequested(new HelpEventArgs(MousePosition));
				return;
			}
			break;
		}
		base.WndProc(ref m);
	}

	NCommand[] INFrameControl.SysMenuCommands => new NCommand[]
	{
		new NCommand(61728, "Restore"),
		new NCommand(61456, "Move"),
		new NCommand(61440, "Size"),
		new NCommand(61472, "Minimize"),
		new NCommand(61488, "Maximize"),
		new NCommand(61536, "Close"),
	};

	bool INFrameControl.SystemMenu => ControlBox;

	bool INFrameControl.ToolWindow => FormBorderStyle == FormBorderStyle.FixedToolWindow || FormBorderStyle == FormBorderStyle.SizableToolWindow;

	bool INFrameControl.IsTopLevel => TopLevel;

	Image INFrameControl.CaptionImage => Icon?.ToBitmap();

	Point INFrameControl.ClientMouse
	{
		get
		{
			Point p = MousePosition;
			Rectangle r = Parent == null ? Bounds : Parent.RectangleToScreen(Bounds);
			return new Point(p.X - r.X, p.Y - r.Y);
		}
	}

	void INFrameControl.OnSysMenuCommand(CommandEventArgs args)
	{
		OnSysMenuCommand(args);
	}

	void INFrameControl.OnCaptionButtonClicked(NFrameCaptionButton button)
	{
	}
}
