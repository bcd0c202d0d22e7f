/*
 * Puts a caption bar with close and minimize buttons into an NUIElementHost on a shown form and
 * drives it through the host's protected mouse, key and message handlers. The tests check
 * painting, hit testing, mouse enter, leave and capture, keyboard focus, context menus, layout and
 * property propagation. xUnit builds a new instance per test, so each test starts from a freshly
 * shown form, and Dispose closes it. The probe subclasses record the last key, context menu
 * request and property names that reach them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm;
using Xunit;

namespace Nevron.UI.Tests
{
	// The host as a program uses it: an NUIElementHost on a shown form, its element a caption bar
	// (NCaptionElement) with two caption buttons. Input is fed through the host's own handlers.
	public class HostTests : IDisposable
	{
		public class TestHost : NUIElementHost
		{
			/// <summary>
			/// Builds MouseEventArgs with a zero wheel delta and calls the handler named by what;
			/// any other string does nothing.
			/// </summary>
			public void Mouse(string what, int x, int y, MouseButtons button = MouseButtons.None, int clicks = 1)
			{
				MouseEventArgs e = new MouseEventArgs(button, clicks, x, y, 0);
				switch (what)
				{
					case "move": OnMouseMove(e); break;
					case "down": OnMouseDown(e); break;
					case "up": OnMouseUp(e); break;
				}
			}
			public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
			public void Send(ref Message m) { WndProc(ref m); }
			/// <summary>
			/// Null until a message has passed through OnWMContextMenu; after that it holds the
			/// base handler's answer.
			/// </summary>
			public bool? ContextMenuHandled;
			protected override bool OnWMContextMenu(ref Message m)
			{
				bool handled = base.OnWMContextMenu(ref m);
				ContextMenuHandled = handled;
				return handled;
			}
		}

		// A caption button that can take focus and records what reaches it.
		public class ProbeButton : NCaptionButtonItem
		{
			public Keys LastKey;
			public NContextMenuEventArgs ContextMenu;
			public bool HandleContextMenu;
			public string ParentProperty;
			/// <summary>
			/// The button is made focusable so the key test can focus it.
			/// </summary>
			protected override bool GetCanFocus() { return true; }
			protected override void ProcessKeyDown(KeyEventArgs e) { LastKey = e.KeyCode; }
			protected override void ProcessContextMenuRequest(NContextMenuEventArgs e)
			{
				ContextMenu = e;
				// The handled flag is set before the base handler runs, so the test decides
				// whether the request counts as handled.
				e.Handled = HandleContextMenu;
				base.ProcessContextMenuRequest(e);
			}
			protected override void OnParentPropertyChanged(Nevron.Dom.INNode sender, NPropertyChangedEventArgs e)
			{
				ParentProperty = e.PropName;
				base.OnParentPropertyChanged(sender, e);
			}
		}

		// A caption that records the property changes its children bubble up.
		public class ProbeCaption : NCaptionElement
		{
			public string ChildProperty;
			public override void OnChildPropertyChanged(INUINode sender, NPropertyChangedEventArgs e)
			{
				ChildProperty = e.PropName;
				base.OnChildPropertyChanged(sender, e);
			}
		}

		protected readonly Form m_Form = new Form();
		protected readonly TestHost m_Host = new TestHost();
		protected readonly ProbeCaption m_Caption = new ProbeCaption();
		protected readonly ProbeButton m_Close = new ProbeButton();
		protected readonly NCaptionButtonItem m_Minimize = new NCaptionButtonItem();

		public HostTests()
		{
			m_Close.Glyph = CommonGlyphs.Close;
			m_Minimize.Glyph = CommonGlyphs.Minimize;
			// The children and text are set before the caption becomes the host's element. The
			// form is then shown and its messages pumped, so handles exist and layout has run
			// before a test starts.
			m_Caption.AddChild(m_Close);
			m_Caption.AddChild(m_Minimize);
			m_Caption.Content.Text = "Caption";
			m_Host.Bounds = new Rectangle(10, 10, 200, 24);
			m_Form.Controls.Add(m_Host);
			m_Host.Element = m_Caption;
			m_Form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			m_Form.Dispose();
		}

		protected Bitmap Snapshot()
		{
			// Draws the host control itself rather than the screen, so the picture does not depend
			// on other windows.
			Bitmap bitmap = new Bitmap(m_Host.Width, m_Host.Height);
			m_Host.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
			return bitmap;
		}

		static Point Center(NBoundableElement e)
		{
			Rectangle r = e.Bounds;
			// Integer division rounds the centre down: a 13-pixel-wide button at x 0 gives 6.
			return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
		}

		[Fact]
		public void HostPaintsTheTreeIntoItsClientArea()
		{
			m_Caption.Activate();
			using (Bitmap b = Snapshot())
			{
				// background: the active caption gradient starts at the left edge
				Assert.Equal(SystemColors.ActiveCaption.ToArgb(), b.GetPixel(0, 1).ToArgb());
				// content: the caption text is drawn inside the content's bounds
				Rectangle content = m_Caption.Content.Bounds;
				Assert.True(HasPixel(b, content, c => c.GetBrightness() < 0.2f));
				// children: each button paints its glyph in the control text colour
				Assert.True(HasPixel(b, m_Close.Bounds, c => c.ToArgb() == SystemColors.ControlText.ToArgb()));
				Assert.True(HasPixel(b, m_Minimize.Bounds, c => c.ToArgb() == SystemColors.ControlText.ToArgb()));
			}

			// a hot button paints its face; an inactive caption its inactive colour
			Point p = Center(m_Close);
			// Two moves to the close button's centre make it hot; deactivating then repaints the
			// caption in its inactive colour.
			m_Host.Mouse("move", p.X, p.Y);
			m_Host.Mouse("move", p.X, p.Y);
			m_Caption.Deactivate();
			Application.DoEvents();
			using (Bitmap b = Snapshot())
			{
				Assert.Equal(SystemColors.InactiveCaption.ToArgb(), b.GetPixel(0, 1).ToArgb());
				// One pixel in from the close button's corner shows the hot face colour; the
				// minimize button is not hot and does not.
				Assert.Equal(SystemColors.ControlLightLight.ToArgb(), b.GetPixel(m_Close.Left + 1, m_Close.Top + 1).ToArgb());
				Assert.NotEqual(SystemColors.ControlLightLight.ToArgb(), b.GetPixel(m_Minimize.Left + 1, m_Minimize.Top + 1).ToArgb());
			}
		}

		[Fact]
		public void HitTestFollowsBoundsParentAndVisibility()
		{
			Point inside = Center(m_Minimize);
			Assert.True(m_Minimize.HitTest(inside, NHitTestContext.Default));
			Assert.False(m_Minimize.HitTest(Center(m_Close), NHitTestContext.Default));
			Assert.Same(m_Minimize, m_Caption.ChildFromPoint(inside, true));

			m_Minimize.Visible = false;
			// A hidden element fails its own hit test, and the caption no longer returns it for
			// that point.
			Assert.False(m_Minimize.HitTest(inside, NHitTestContext.Default));
			Assert.NotSame(m_Minimize, m_Caption.ChildFromPoint(inside, true));
		}

		[Fact]
		public void MouseEntersLeavesClicksAndKeepsCapture()
		{
			int closeClicks = 0, minimizeClicks = 0;
			INUIItem clicked = null;
			m_Close.Click += delegate { closeClicks++; };
			m_Minimize.Click += delegate { minimizeClicks++; };
			m_Caption.ButtonItemClick += delegate(object sender, NUIItemEventArgs e) { clicked = e.Item; };

			// moving over a child enters it; moving on to its sibling leaves it
			Point close = Center(m_Close), minimize = Center(m_Minimize);
			m_Host.Mouse("move", close.X, close.Y);
			m_Host.Mouse("move", close.X, close.Y);
			Assert.Equal(ItemState.Hot, m_Close.ItemState);
			Assert.True(m_Close.GetState(BitIndex.m_iStateMouseEntered));
			m_Host.Mouse("move", minimize.X, minimize.Y);
			Assert.Equal(ItemState.Normal, m_Close.ItemState);
			Assert.False(m_Close.GetState(BitIndex.m_iStateMouseEntered));
			Assert.Equal(ItemState.Hot, m_Minimize.ItemState);

			// down and up inside click that child only
			m_Host.Mouse("down", minimize.X, minimize.Y, MouseButtons.Left);
			Assert.Equal(ItemState.Pressed, m_Minimize.ItemState);
			m_Host.Mouse("up", minimize.X, minimize.Y, MouseButtons.Left);
			Assert.Equal(1, minimizeClicks);
			Assert.Equal(0, closeClicks);
			Assert.Same(m_Minimize, clicked);

			// the child that took the capture keeps the moves and the release
			m_Host.Mouse("down", close.X, close.Y, MouseButtons.Left);
			// Pressing the close button makes it the capture element, so the move over minimize
			// still goes to close: close stays Hot and minimize is not pressed. Releasing over
			// minimize ends the capture and clicks neither button.
			Assert.Same(m_Close, NElementManager.CaptureElement);
			m_Host.Mouse("move", minimize.X, minimize.Y, MouseButtons.Left);
			Assert.Equal(ItemState.Hot, m_Close.ItemState);
			Assert.NotEqual(ItemState.Pressed, m_Minimize.ItemState);
			m_Host.Mouse("up", minimize.X, minimize.Y, MouseButtons.Left);
			Assert.Null(NElementManager.CaptureElement);
			Assert.Equal(0, closeClicks);
			Assert.Equal(1, minimizeClicks);
		}

		[Fact]
		public void AButtonThatDoesNotAllowCaptureLeavesItToTheCaption()
		{
			m_Close.AllowCapture = false;
			Point close = Center(m_Close);
			m_Host.Mouse("down", close.X, close.Y, MouseButtons.Left);
			Assert.False(m_Close.IsMouseCaptured);
			// With capture refused by the button, the press is captured by the caption, its
			// parent, and released on mouse up.
			Assert.Same(m_Caption, NElementManager.CaptureElement);
			m_Host.Mouse("up", close.X, close.Y, MouseButtons.Left);
			Assert.Null(NElementManager.CaptureElement);
		}

		[Fact]
		public void FocusedChildReceivesTheHostsKeys()
		{
			Assert.True(m_Close.Focus());
			Assert.True(m_Close.IsFocused);
			m_Host.Key(Keys.A);
			Assert.Equal(Keys.A, m_Close.LastKey);

			// a disabled element does not take the keys
			m_Close.Enabled = false;
			m_Host.Key(Keys.B);
			Assert.Equal(Keys.A, m_Close.LastKey);
		}

		[Fact]
		public void ContextMenuReachesTheDeepestChildAndReportsHandling()
		{
			Point screen = m_Host.PointToScreen(Center(m_Close));
			foreach (bool handle in new bool[] { false, true })
			{
				m_Close.HandleContextMenu = handle;
				// lParam packs the screen y in the high 16 bits and x in the low ones. The button
				// receives the point back in client coordinates, equal to its own centre, and the
				// host reports whatever the button set as handled.
				Message m = Message.Create(m_Host.Handle, 123, m_Host.Handle, (IntPtr)((screen.Y << 16) | screen.X));
				m_Host.Send(ref m);
				Assert.Same(m_Close, m_Close.ContextMenu.Originator);
				Assert.Equal(Center(m_Close), m_Close.ContextMenu.ClientLocation);
				Assert.Equal(handle, m_Host.ContextMenuHandled);
			}
		}

		[Fact]
		public void LayoutDefersWhileSuspendedAndPreferredSizeFollowsTheElement()
		{
			m_Caption.SuspendLayout();
			m_Caption.ButtonSize = new Size(20, 20);
			// While layout is suspended the new button size is not applied, so the close button
			// keeps its 13-pixel width; ResumeLayout(true) applies 20x20.
			Assert.Equal(13, m_Close.Width);
			m_Caption.ResumeLayout(true);
			Assert.Equal(new Size(20, 20), m_Close.Size);

			Size before = m_Host.CalculatePreferredSize();
			// The host's preferred size is the caption's PrefferedSize, so longer caption text
			// makes it wider.
			Assert.Equal(m_Caption.PrefferedSize, before);
			m_Caption.Content.Text = "A much longer caption text";
			Assert.True(m_Host.CalculatePreferredSize().Width > before.Width);
		}

		[Fact]
		public void AtItsMinimumWidthTheCaptionKeepsTheContentBesideTheButtons()
		{
			m_Caption.Content.MinimumSize = new Size(40, 10);
			m_Caption.Width = 0; // held at the minimum
			m_Caption.PerformLayout();
			Assert.Equal(40, m_Caption.Content.Width);
			// At its minimum the content keeps its 40-pixel minimum width and ends at or left of
			// the minimize button.
			Assert.True(m_Caption.Content.Bounds.Right <= m_Minimize.Left);
		}

		[Fact]
		public void AButtonKeepsItsOwnEnabledAndVisibleUnderItsCaption()
		{
			m_Caption.Enabled = false;
			m_Close.Enabled = false;
			m_Caption.Enabled = true;
			// Disabling the caption and enabling it again does not re-enable a button that was
			// disabled on its own. The minimize button was never disabled itself, so it is enabled
			// again.
			Assert.False(m_Close.Enabled);
			Assert.True(m_Minimize.Enabled);

			// a button hidden only with its caption is saved as visible
			m_Caption.Visible = false;
			Assert.False(TypeDescriptor.GetProperties(m_Close)["Visible"].ShouldSerializeValue(m_Close));
		}

		[Fact]
		public void PropertyChangesBubbleUpAndTunnelDown()
		{
			m_Close.Text = "x";
			// Setting a child's text bubbles the change up to the caption's
			// OnChildPropertyChanged. Disabling the caption tunnels Enabled down to the buttons,
			// which turn disabled.
			Assert.Equal(PropertyNames.PropText, m_Caption.ChildProperty);

			m_Caption.Enabled = false;
			Assert.Equal(PropertyNames.PropEnabled, m_Close.ParentProperty);
			Assert.False(m_Close.Enabled);
			Assert.Equal(ItemState.Disabled, m_Close.ItemState);

			m_Caption.ChildProperty = null;
			// With bubbling turned off, the caption hears nothing of the child's text change.
			m_Close.ShouldBubblePropertyChanged = false;
			m_Close.Text = "y";
			Assert.Null(m_Caption.ChildProperty);
		}

		internal static bool HasPixel(Bitmap b, Rectangle r, Func<Color, bool> test)
		{
			// True when RenderTests.Ink returns a non-empty result for this bitmap, rectangle and
			// test.
			return !RenderTests.Ink(b, r, test).IsEmpty;
		}
	}
}
