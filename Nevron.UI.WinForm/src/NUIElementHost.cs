/*
 * Hosts one INUIElement on a WinForms control, passing nearly all the work to an
 * NUIElementHostImpl that InitializeDefault creates when the NControl constructor calls it. Mouse,
 * keyboard, focus and layout events run the base handler first and then the implementation, which
 * forwards them to the element. Font and color changes also mark the element's cached size and
 * rendering as dirty. Requests from the element come back through explicit INUIElementHost members
 * that reach the base Control members, and the element's own cursor choice overrides the
 * control's.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm
{
	public class NUIElementHost : NControl, INUIElementHost, INUINode, INReferenceHolder, INSuspendable, INReferenceProvider
	{
		[NonSerialized]
		protected internal NUIElementHostImpl m_Impl;

		public NUIElementHost()
		{
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DefaultValue(null)]
		public virtual INUIElement Element
		{
			get { return m_Impl.m_Element; }
			set
			{
				SetElementCore(value);
				Invalidate(true);
			}
		}

		public virtual bool CanHostElement(INUIElement element)
		{
			return true;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Rectangle ElementBounds
		{
			get { return ClientRectangle; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Point ClientMouse
		{
			get { return PointToClient(Control.MousePosition); }
		}

		bool INUIElementHost.DisplayFocusCues
		{
			get { return ShowFocusCues; }
		}

		// A key that the element with the focus previews as its own (the track bar's arrows) is input to the
		// host, not a key that moves the focus.
		protected override bool IsInputKey(Keys keyData)
		{
			// PreviewKeys takes a message by reference, so an empty one is built just for this
			// check.
			Message m = new Message();
			return (m_Impl.m_Element != null && m_Impl.m_Element.PreviewKeys(keyData, ref m)) || base.IsInputKey(keyData);
		}

		void INUIElementHost.OnFocusRequested(INKeyboardInputElement element)
		{
			// When this control cannot take focus, the request is dropped and the element is not
			// recorded as pending.
			if (!CanFocus)
				return;
			m_Impl.OnFocusRequested(element);
		}

		void INUIElementHost.OnLayoutRequested()
		{
			OnElementLayoutRequested();
		}

		void INUIElementHost.OnInvalidateRequested(Rectangle bounds)
		{
			Invalidate(bounds, true);
		}

		public virtual Size CalculatePreferredSize()
		{
			// Without an implementation, or with no element in it, the preferred size is empty.
			if (m_Impl == null)
				return Size.Empty;
			return m_Impl.GetPreferredSize();
		}

		public virtual bool ContainsElement(INUIElementBase element)
		{
			return m_Impl.ContainsElement(element);
		}

		protected virtual void SetElementCore(INUIElement value)
		{
			// A rejected element throws ArgumentException before the implementation is touched, so
			// the current element stays hosted.
			if (!CanHostElement(value))
				throw new ArgumentException("Specified element may not be hosted on this host!");
			m_Impl.SetElementCore(value);
		}

		protected virtual void OnElementLayoutRequested()
		{
			LayoutElement();
		}

		protected virtual void LayoutElement()
		{
			if (m_Impl == null)
				return;
			m_Impl.LayoutElement();
		}

		public override Cursor Cursor
		{
			get
			{
				// Evaluated on every read: the element chooses a cursor for the current mouse
				// position, and a null or default answer falls back to the control's own Cursor.
				if (m_Impl == null || m_Impl.m_Element == null)
					return base.Cursor;
				Point point = ClientMouse;
				Cursor cursor = m_Impl.m_Element.QueryCursor(point);
				if (cursor != null && cursor != Cursors.Default)
					return cursor;
				return base.Cursor;
			}
			set { base.Cursor = value; }
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			// ResizeRedraw repaints the whole control on resize. The implementation is created
			// here because the NControl constructor runs this before any NUIElementHost
			// constructor body.
			SetStyle(ControlStyles.ResizeRedraw, true);
			m_Impl = new NUIElementHostImpl(this);
		}

		protected override void Dispose(bool disposing)
		{
			// Any exception from disposing the element is discarded, so base disposal still runs.
			try
			{
				m_Impl.Dispose(disposing);
			}
			catch
			{
			}
			base.Dispose(disposing);
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (m_Impl == null || m_Impl.m_Element == null)
			{
				base.SetBoundsCore(x, y, width, height, specified);
				return;
			}
			bool autoSize = (m_Impl.m_Element.AutoSizeMask != 0);
			if (!autoSize)
			{
				base.SetBoundsCore(x, y, width, height, specified);
				return;
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			// After base layout, the element is resized to ElementBounds, laid out if it is a
			// layout container, and the control is repainted.
			m_Impl.OnLayout(e);
		}

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);
			m_Impl.LayoutElement();
		}

		protected override void OnParentFontChanged(EventArgs e)
		{
			base.OnParentFontChanged(e);
			// A font or color change marks the element's preferred size and render cache dirty and
			// lays the element out again.
			m_Impl.ResetElementCache();
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			base.OnForeColorChanged(e);
			m_Impl.ResetElementCache();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			m_Impl.ResetElementCache();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_Impl.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_Impl.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			m_Impl.OnMouseMove(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			m_Impl.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_Impl.OnMouseLeave(e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			m_Impl.OnEnabledChanged(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			m_Impl.OnGotFocus(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			m_Impl.OnLostFocus(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// base.OnPaint is not called, so Paint event handlers attached to this control are not
			// raised; the element draws everything.
			m_Impl.OnPaint(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			m_Impl.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			m_Impl.OnKeyPress(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			m_Impl.OnKeyUp(e);
		}

		protected override bool OnWMContextMenu(ref Message m)
		{
			// The NControl hook returns false, so the element decides; a handled request keeps the
			// message from the base window procedure.
			if (base.OnWMContextMenu(ref m))
				return true;
			return m_Impl.OnContextMenuRequested(ref m);
		}

		protected override void WndProc(ref Message m)
		{
			// Message 0x215 goes to the implementation only after base processing, which lets it
			// take the mouse capture back.
			base.WndProc(ref m);
			if (m.Msg == 0x215)
				m_Impl.OnWMCaptureChanged(ref m);
		}

		void INUIElementHost.Update()
		{
			// These explicit members give the element the Control versions through
			// INUIElementHost.
			base.Update();
		}

		bool INUIElementHost.Focus()
		{
			return base.Focus();
		}

		Point INUIElementHost.PointToClient(Point a)
		{
			return base.PointToClient(a);
		}

		Point INUIElementHost.PointToScreen(Point a)
		{
			return base.PointToScreen(a);
		}

		Rectangle INUIElementHost.RectangleToScreen(Rectangle a)
		{
			return base.RectangleToScreen(a);
		}

		Rectangle INUIElementHost.RectangleToClient(Rectangle a)
		{
			return base.RectangleToClient(a);
		}

		Graphics INUIElementHost.CreateGraphics()
		{
			return base.CreateGraphics();
		}

		void INUIElementHost.PerformLayout()
		{
			base.PerformLayout();
		}

		bool INUIElementHost.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		Rectangle INUIElementHost.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}

		bool INUIElementHost.ContainsFocus
		{
			get { return base.ContainsFocus; }
		}

		bool INUIElementHost.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		bool INUIElementHost.CanFocus
		{
			get { return base.CanFocus; }
		}
	}
}
