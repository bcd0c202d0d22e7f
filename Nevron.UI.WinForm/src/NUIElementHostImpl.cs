/*
 * Carries the host-side behaviour for a single hosted element. It keeps the element, the host both
 * as INUIElementHost and as Control, a focus target to restore, and one paint context reused for
 * every paint. The host calls these methods from its Control event handlers, and most of them
 * return early when no element is set. Mouse input is filtered by hit testing and capture,
 * keyboard input goes straight to the element, and focus is passed between the host control and
 * inner elements through PendingFocusElement.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm
{
	public class NUIElementHostImpl
	{
		internal bool FocusOnMouseDown;

		[NonSerialized]
		internal INUIElement m_Element;

		[NonSerialized]
		internal INUIElementHost Host;

		[NonSerialized]
		internal Control HostControl;

		[NonSerialized]
		internal INKeyboardInputElement PendingFocusElement;

		[NonSerialized]
		internal NPaintContext PaintContext;

		public NUIElementHostImpl()
		{
			FocusOnMouseDown = false;
			m_Element = null;
			PendingFocusElement = null;
			PaintContext = new NPaintContext();
		}

		public NUIElementHostImpl(INUIElementHost host) : this()
		{
			Host = host;
			// HostControl is null when the host is not a Control.
			HostControl = Host as Control;
		}

		protected internal virtual void Dispose(bool disposing)
		{
			if (m_Element != null)
				m_Element.Dispose();
		}

		protected internal virtual Size GetPreferredSize()
		{
			if (m_Element == null)
				return Size.Empty;
			return m_Element.PrefferedSize;
		}

		protected internal virtual void SetElementCore(INUIElement value)
		{
			// Setting the same element again does nothing. Otherwise the old element is detached
			// by giving it a null provider, and the new one gets the host as its provider and the
			// host's ElementBounds.
			if (m_Element == value)
				return;
			if (m_Element != null)
				m_Element.UpdateReferences(null);
			m_Element = value;
			if (m_Element != null)
			{
				m_Element.UpdateReferences(Host);
				m_Element.Bounds = Host.ElementBounds;
			}
		}

		protected internal virtual void OnFocusRequested(INKeyboardInputElement element)
		{
			PendingFocusElement = element;
			Host.Focus();
		}

		protected internal virtual void OnLayout(LayoutEventArgs e)
		{
			LayoutElement();
		}

		protected internal virtual void OnMouseDown(MouseEventArgs e)
		{
			// Focus is taken first, before any hit test, when FocusOnMouseDown is set.
			if (FocusOnMouseDown && Host.CanFocus)
				Host.Focus();
			if (m_Element == null)
				return;
			Point p = new Point(e.X, e.Y);
			if (m_Element.HitTest(p, NHitTestContext.Default))
			{
				m_Element.OnMouseDown(new NMouseEventArgs(e));
			}
		}

		protected internal virtual void OnMouseUp(MouseEventArgs e)
		{
			if (m_Element == null)
				return;
			// The release is forwarded only when the element reports ContainsCapture, with no hit
			// test.
			if (m_Element.ContainsCapture)
			{
				m_Element.OnMouseUp(new NMouseEventArgs(e));
			}
		}

		protected internal virtual void OnMouseMove(MouseEventArgs e)
		{
			if (m_Element == null)
				return;
			Point p = new Point(e.X, e.Y);
			// With no button pressed, the element's mouse-entered bit tracks hovering: inside and
			// already entered gives a move, inside and not entered gives only an enter, outside
			// and entered gives a leave, and outside and not entered gives nothing.
			if (e.Button == MouseButtons.None)
			{
				bool wasInside = m_Element.GetState(BitIndex.m_iStateMouseEntered);
				if (m_Element.HitTest(p, NHitTestContext.Default))
				{
					if (wasInside)
					{
						m_Element.OnMouseMove(new NMouseEventArgs(e));
						return;
					}
					m_Element.OnMouseEnter(EventArgs.Empty);
					return;
				}
				if (wasInside)
					m_Element.OnMouseLeave(EventArgs.Empty);
				return;
			}
			// While a button is held, moves go only to the global capture element, and only if it
			// belongs to this host.
			INMouseInputElement captureElement = NElementManager.CaptureElement;
			if (captureElement != null && ContainsElement(captureElement))
				captureElement.OnMouseMove(new NMouseEventArgs(e));
		}

		protected internal virtual void OnMouseEnter(EventArgs e)
		{
			if (m_Element == null)
				return;
			Point p = Host.PointToClient(Control.MousePosition);
			if (!m_Element.HitTest(p, NHitTestContext.Default))
				return;
			m_Element.OnMouseEnter(e);
		}

		protected internal virtual void OnMouseLeave(EventArgs e)
		{
			if (m_Element != null)
				m_Element.OnMouseLeave(e);
		}

		protected internal virtual void OnEnabledChanged(EventArgs e)
		{
			if (m_Element == null)
				return;
			m_Element.Enabled = Host.Enabled;
		}

		protected internal virtual bool OnContextMenuRequested(ref Message m)
		{
			if (m_Element == null)
				return false;
			int x = NUser32.LoWord(m.LParam);
			int y = NUser32.HiWord(m.LParam);
			// When both words are -1, the point is replaced by the host's top-left corner in
			// screen coordinates, found through its parent; with no parent the request is not
			// handled.
			if (x == -1 && y == -1)
			{
				Control parent = HostControl.Parent;
				if (parent == null)
					return false;
				Point pt = parent.PointToScreen(HostControl.Location);
				x = pt.X;
				y = pt.Y;
			}
			Point screen = new Point(x, y);
			Point client = HostControl.PointToClient(screen);
			INUIElement element;
			// A container answers with its child at the point; the hosted element itself is used
			// when there is no such child or when it is not a container.
			if (m_Element is INUIElementContainer)
			{
				element = ((INUIElementContainer)m_Element).ChildFromPoint(client, true);
				if (element == null)
					element = m_Element;
			}
			else
				element = m_Element;
			NContextMenuEventArgs e = new NContextMenuEventArgs(screen, client, element);
			element.OnContextMenuRequest(e);
			return e.Handled;
		}

		protected internal virtual void OnWMCaptureChanged(ref Message m)
		{
			if (m_Element == null)
				return;
			// Capture is taken back only while a mouse button is down and the global capture
			// element belongs to this host.
			if (Control.MouseButtons == MouseButtons.None)
				return;
			if (ContainsElement(NElementManager.CaptureElement))
				HostControl.Capture = true;
		}

		protected internal virtual void OnGotFocus(EventArgs e)
		{
			if (m_Element == null)
				return;
			// The pending element gets focus only if it can take it and, when the hosted element
			// is a container, is one of its descendants; otherwise the hosted element itself is
			// focused. The pending element is not cleared here.
			bool focus = PendingFocusElement != null && PendingFocusElement.CanFocus && (!(m_Element is INUIElementContainer) || ((INUIElementContainer)m_Element).IsDescendant(PendingFocusElement, -1));
			if (focus)
				PendingFocusElement.Focus();
			else
				m_Element.Focus();
		}

		/// <summary>
		/// The host lost the focus: the focused element of this host loses it too, and is kept as the one
		/// that gets it back when the host is focused again.
		/// </summary>
		protected internal virtual void OnLostFocus(EventArgs e)
		{
			INKeyboardInputElement focused = NElementManager.FocusedElement;
			if (focused != null && ContainsElement(focused))
			{
				PendingFocusElement = focused;
				focused.KillFocus();
			}
		}

		protected internal virtual void OnPaint(PaintEventArgs e)
		{
			if (m_Element == null || !m_Element.Visible)
				return;
			Rectangle client_rectangle = Host.ClientRectangle;
			Graphics g = e.Graphics;
			PaintContext.PaintBackground = true;
			PaintContext.PaintContent = true;
			PaintContext.Initialize(g, e.ClipRectangle);
			m_Element.Paint(PaintContext);
		}

		protected internal virtual void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected internal virtual void OnKeyDown(KeyEventArgs e)
		{
			if (m_Element != null)
				m_Element.OnKeyDown(e);
		}

		protected internal virtual void OnKeyPress(KeyPressEventArgs e)
		{
			if (m_Element != null)
				m_Element.OnKeyPress(e);
		}

		protected internal virtual void OnKeyUp(KeyEventArgs e)
		{
			if (m_Element != null)
				m_Element.OnKeyUp(e);
		}

		protected internal virtual void LayoutElement()
		{
			if (m_Element == null)
				return;
			// Bounds are set between Suspend and Resume(false); then a layout container lays out
			// explicitly, and the host and its children repaint.
			m_Element.Suspend();
			m_Element.Bounds = Host.ElementBounds;
			m_Element.Resume(false);
			if (m_Element is INLayoutContainer)
				((INLayoutContainer)m_Element).PerformLayout();
			HostControl.Invalidate(true);
		}

		protected internal virtual bool ContainsElement(INUIElementBase element)
		{
			// Null gives false; the hosted element and, for a container, its descendants give
			// true.
			if (element == null)
				return false;
			if (m_Element == element)
				return true;
			INUIElementContainer container = m_Element as INUIElementContainer;
			if (container == null)
				return false;
			return container.IsDescendant(element, -1);
		}

		protected internal virtual void ResetElementCache()
		{
			if (m_Element == null)
				return;
			m_Element.SetNodeState(BitIndex.m_iStatePrefferedSizeDirty, true);
			m_Element.SetNodeState(BitIndex.m_iStateRenderCacheDirty, true);
			LayoutElement();
		}
	}
}
