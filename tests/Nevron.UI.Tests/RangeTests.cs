/*
 * Drives the horizontal and vertical scroll bars and the track bar through a HostTests.TestHost on
 * a shown form, and checks values, thumb geometry, auto-repeat timers and the default paint. Show
 * has to run first in a test: it hooks ValueChanged to m_Changes, sizes and adds the host, sets
 * the element and pumps messages. Click, Drag and the host's Key helper feed input through the
 * host's own handlers. Pump lets timer messages run for a given time, so held arrows and shafts
 * can be watched. The expected numbers follow from the scroll bar defaults seen here: range
 * 0..100, a small step of 1 and LargeChange 10.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Xunit;

namespace Nevron.UI.Tests
{
	// Scroll bars and the track bar as a program hosts them: the element on an NUIElementHost on a
	// shown form, input fed through the host's own handlers.
	public class RangeTests : IDisposable
	{
		readonly Form m_Form = new Form();
		readonly HostTests.TestHost m_Host = new HostTests.TestHost();
		/// <summary>
		/// Counts ValueChanged raises over the whole test. Steps that leave the value unchanged,
		/// such as clicks at a limit, do not add to it.
		/// </summary>
		int m_Changes;

		T Show<T>(T element, Size size) where T : NRangeElement
		{
			// Hooked before the element is shown, so changes made during the first layout are
			// counted as well.
			element.ValueChanged += delegate { m_Changes++; };
			// The host is placed at 10,10 on the form and given the size each test needs, so the
			// shaft comes out at a known width.
			m_Host.Bounds = new Rectangle(new Point(10, 10), size);
			m_Form.Controls.Add(m_Host);
			m_Host.Element = element;
			m_Form.Show();
			Application.DoEvents();
			return element;
		}

		public void Dispose()
		{
			m_Form.Dispose();
		}

		static Point Center(Rectangle r)
		{
			// Integer division rounds the centre down; a 17-pixel-high bar gives y 8.
			return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
		}

		void Click(Point p)
		{
			// Like PaintTests, the pointer is moved onto the target before the press, so the part
			// under it is hot when pressed.
			m_Host.Mouse("move", p.X, p.Y);
			m_Host.Mouse("move", p.X, p.Y);
			m_Host.Mouse("down", p.X, p.Y, MouseButtons.Left);
			m_Host.Mouse("up", p.X, p.Y, MouseButtons.Left);
		}

		void Drag(Point from, Point to)
		{
			// The middle move carries the left button, so the element treats it as a drag of the
			// pressed thumb and not as hovering.
			m_Host.Mouse("move", from.X, from.Y);
			m_Host.Mouse("down", from.X, from.Y, MouseButtons.Left);
			m_Host.Mouse("move", to.X, to.Y, MouseButtons.Left);
			m_Host.Mouse("up", to.X, to.Y, MouseButtons.Left);
		}

		/// <summary>
		/// Runs the message loop for about ms milliseconds, sleeping 5 ms between rounds so that
		/// timer messages arrive and are handled. With 0 it returns at once.
		/// </summary>
		static void Pump(int ms)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < ms)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		[Fact]
		public void HorizontalArrowsShaftAndThumbMoveTheValueWithinTheRange()
		{
			// Adding the two arrow widths leaves the shaft exactly 200 pixels long. At range 100
			// that is 2 pixels per unit, and the thumb is 200 * 10 / 100 = 20 pixels wide.
			NHScrollBarElement bar = Show(new NHScrollBarElement(), new Size(200 + 2 * SystemInformation.HorizontalScrollBarArrowWidth, 17));
			Rectangle left = bar.FirstButton.Bounds, right = bar.SecondButton.Bounds, shaft = bar.GetShaftBounds();
			// The left arrow starts at the origin, ButtonWidth wide and as tall as the bar; the
			// right arrow ends at the host's right edge.
			Assert.Equal(new Rectangle(0, 0, bar.ButtonWidth, 17), left);
			Assert.Equal(m_Host.Width, right.Right);
			Assert.Equal(200, shaft.Width);

			// One arrow click moves by the small step of 1.
			Click(Center(right));
			Assert.Equal(1, bar.Value);
			// The first left click returns to 0. The second is held at the minimum and raises no
			// event, so there are only 2 changes.
			Click(Center(left));
			Click(Center(left));
			Assert.Equal(0, bar.Value);
			Assert.Equal(2, m_Changes);

			// the shaft after the thumb pages by LargeChange, the shaft before it back
			Click(new Point(shaft.Right - 2, 8));
			Assert.Equal(10, bar.Value);
			// At value 10 the thumb's left is shaft.Left + 10 * 2 = +20 and it is 20 wide.
			Assert.Equal(new Rectangle(shaft.Left + 20, 0, 20, 17), bar.Thumb.Bounds);
			Click(new Point(shaft.Left + 2, 8));
			Assert.Equal(0, bar.Value);

			// the thumb follows a drag: 1 unit per shaft.Width / range pixels, kept in 0..Max-LargeChange
			Point grip = Center(bar.Thumb.Bounds);
			// A 50-pixel drag at 2 pixels per unit moves the value from 0 to 25.
			Drag(grip, new Point(grip.X + 50, grip.Y));
			Assert.Equal(25, bar.Value);
			grip = Center(bar.Thumb.Bounds);
			// Dragging past the shaft end clamps at Maximum - LargeChange = 90, so the thumb ends
			// flush with the shaft.
			Drag(grip, new Point(shaft.Right + 50, grip.Y));
			Assert.Equal(90, bar.Value);
			Assert.Equal(shaft.Right, bar.Thumb.Bounds.Right);
			// At 90 the right arrow cannot go further. The 6 changes are the arrow, the left
			// arrow, two shaft pages and two drags.
			Click(Center(right));
			Assert.Equal(90, bar.Value);
			Assert.Equal(6, m_Changes);

			// a narrower range clamps the value and reports the change
			bar.Maximum = 50;
			// With Maximum 50 the highest value becomes 50 - 10 = 40; the value moves there and
			// the change is counted as the 7th.
			Assert.Equal(40, bar.Value);
			Assert.Equal(7, m_Changes);
		}

		[Fact]
		public void HeldArrowRepeatsAfterTheFirstDelayWhileThePointerStaysOnIt()
		{
			NHScrollBarElement bar = Show(new NHScrollBarElement(), new Size(200 + 2 * SystemInformation.HorizontalScrollBarArrowWidth, 17));
			Point right = Center(bar.SecondButton.Bounds);
			// The system cursor is put on the button as well, because later steps pause and resume
			// the repeat by moving only Cursor.Position.
			Cursor.Position = m_Host.PointToScreen(right);
			m_Host.Mouse("move", right.X, right.Y);
			m_Host.Mouse("move", right.X, right.Y);
			// The press itself steps once.
			m_Host.Mouse("down", right.X, right.Y, MouseButtons.Left);
			Pump(100);
			// After 100 ms the first repeat delay has not passed yet, so the value is still 1.
			Assert.Equal(1, bar.Value);
			Pump(700);
			// The wide range allows for timer jitter; it only has to show that repeating has
			// started.
			Assert.InRange(bar.Value, 3, 20);

			// off the button the repeat pauses; the release stops it
			Cursor.Position = m_Host.PointToScreen(new Point(100, 8));
			Pump(100);
			int paused = bar.Value;
			Pump(100);
			// No steps are taken while the pointer stays off the button.
			Assert.Equal(paused, bar.Value);
			m_Host.Mouse("up", 100, 8, MouseButtons.Left);
			Cursor.Position = m_Host.PointToScreen(right);
			// After the release, returning the cursor to the arrow must not restart the repeat.
			Pump(200);
			Assert.Equal(paused, bar.Value);
			// The release must also have stopped the element's timer, not merely paused it.
			Assert.False(NTimerManager.Instance.HasStartedTimer(bar));
		}

		[Fact]
		public void HeldShaftPagesUntilTheThumbReachesThePointer()
		{
			NHScrollBarElement bar = Show(new NHScrollBarElement(), new Size(200 + 2 * SystemInformation.HorizontalScrollBarArrowWidth, 17));
			// 65 pixels into the shaft is value 32.5 at 2 pixels per unit, beyond the thumb's
			// start.
			Point p = new Point(bar.GetShaftBounds().Left + 65, 8);
			m_Host.Mouse("move", p.X, p.Y);
			m_Host.Mouse("down", p.X, p.Y, MouseButtons.Left);
			// The press pages once at once: 0 to 10, with the thumb then covering pixels 20..40 of
			// the shaft.
			Assert.Equal(10, bar.Value);
			Pump(800);
			// the paging stops once the thumb covers the pointer (value 30 puts it at 60..80)
			Assert.Equal(30, bar.Value);
			// The pages go 10 to 20 (40..60) and then 30 (60..80), which covers pixel 65, so the
			// paging stops.
			Assert.True(bar.Thumb.Bounds.Contains(p));
			m_Host.Mouse("up", p.X, p.Y, MouseButtons.Left);
			Assert.False(NTimerManager.Instance.HasStartedTimer(bar));
		}

		[Fact]
		public void VerticalArrowsShaftAndThumbWorkAlongY()
		{
			// The same layout along y: the arrow heights are added, so the shaft is 200 pixels
			// tall.
			NVScrollBarElement bar = Show(new NVScrollBarElement(), new Size(17, 200 + 2 * SystemInformation.VerticalScrollBarArrowHeight));
			Rectangle up = bar.FirstButton.Bounds, down = bar.SecondButton.Bounds, shaft = bar.GetShaftBounds();
			Assert.Equal(new Rectangle(0, 0, 17, bar.ButtonHeight), up);
			Assert.Equal(m_Host.Height, down.Bottom);
			Assert.Equal(200, shaft.Height);

			Click(Center(down));
			Click(Center(down));
			Click(Center(up));
			// Down, down, up gives 1.
			Assert.Equal(1, bar.Value);
			Click(new Point(8, shaft.Bottom - 2));
			// Clicking below the thumb pages by 10, to 11.
			Assert.Equal(11, bar.Value);

			Point grip = Center(bar.Thumb.Bounds);
			Drag(grip, new Point(grip.X, grip.Y + 20));
			// 20 pixels at 2 pixels per unit adds 10, giving 21.
			Assert.Equal(21, bar.Value);
			Click(new Point(8, shaft.Top + 2));
			Assert.Equal(11, bar.Value);
			// The 6 changes are three arrow clicks, two shaft pages and one drag.
			Assert.Equal(6, m_Changes);
		}

		[Fact]
		public void ScrollBarsCountTheThumbFromTheMinimum()
		{
			NHScrollBarElement bar = Show(new NHScrollBarElement(), new Size(200 + 2 * SystemInformation.HorizontalScrollBarArrowWidth, 17));
			// The range becomes 50..150. It is still 100 wide, so the shaft keeps 2 pixels per
			// unit.
			bar.Maximum = 150;
			bar.Minimum = 50;
			bar.Value = 50;
			Rectangle shaft = bar.GetShaftBounds();
			// At the minimum the thumb starts at the shaft's left edge, so its position is counted
			// from Minimum and not from 0.
			Assert.Equal(shaft.Left, bar.Thumb.Bounds.Left);
			Point grip = Center(bar.Thumb.Bounds);
			Drag(grip, new Point(grip.X + 50, grip.Y));
			// 50 pixels is 25 units above the minimum: 50 + 25 = 75.
			Assert.Equal(75, bar.Value);

			// This bar is put on the host directly, not through Show, so its changes are not added
			// to m_Changes.
			NVScrollBarElement vbar = new NVScrollBarElement();
			vbar.Maximum = 150;
			vbar.Minimum = 50;
			vbar.Value = 50;
			// The host is reshaped to a vertical bar before the new element is set.
			m_Host.Bounds = new Rectangle(10, 10, 17, 200 + 2 * SystemInformation.VerticalScrollBarArrowHeight);
			m_Host.Element = vbar;
			Application.DoEvents();
			shaft = vbar.GetShaftBounds();
			Assert.Equal(shaft.Top, vbar.Thumb.Bounds.Top);
			grip = Center(vbar.Thumb.Bounds);
			Drag(grip, new Point(grip.X, grip.Y + 50));
			Assert.Equal(75, vbar.Value);
		}

		[Fact]
		public void TrackBarKeysClicksAndDefaultPaint()
		{
			// A 200x45 host; the track bar picks its own height.
			NTrackBarElement bar = Show(new NTrackBarElement(), new Size(200, 45));
			// the defaults: range 0..10, LargeChange 5, an 11x22 thumb, ticks below it, 3 high
			Assert.Equal(new Size(200, 39), bar.Size);
			Assert.Equal(new Size(11, 22), bar.Thumb.Size);

			// Right steps by 1. PageDown steps by 5, to 6, and the second PageDown stops at
			// Maximum 10. Unlike the scroll bars, the track bar reaches Maximum itself.
			m_Host.Key(Keys.Right);
			Assert.Equal(1, bar.Value);
			m_Host.Key(Keys.PageDown);
			Assert.Equal(6, bar.Value);
			m_Host.Key(Keys.PageDown);
			Assert.Equal(10, bar.Value);
			m_Host.Key(Keys.PageUp);
			m_Host.Key(Keys.Left);
			// PageUp from 10 gives 5, and Left gives 4.
			Assert.Equal(4, bar.Value);

			// a click on the track moves the value toward it by LargeChange
			Rectangle shaft = bar.GetShaftBounds();
			Point thumb = Center(bar.Thumb.Bounds);
			// A click right of the thumb adds LargeChange 5, from 4 to 9; a click left of it goes
			// back to 4.
			Click(new Point(shaft.Right - 2, thumb.Y));
			Assert.Equal(9, bar.Value);
			Click(new Point(shaft.Left + 2, thumb.Y));
			Assert.Equal(4, bar.Value);
			// The 7 changes are five keys and two clicks; none of them was a no-op.
			Assert.Equal(7, m_Changes);

			// At value 0 the thumb sits at the start of the track, which fixes where the first
			// tick lies.
			bar.Value = 0;
			Application.DoEvents();
			using (Bitmap b = new Bitmap(m_Host.Width, m_Host.Height))
			{
				m_Host.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
				Rectangle t = bar.Thumb.Bounds;
				Assert.Equal(new Size(11, 22), t.Size);
				// The thumb's top-left and bottom-right pixels are black, and the pixel just right
				// of the thumb is not, so the outline fits its 11x22 bounds exactly.
				Assert.Equal(Color.Black.ToArgb(), b.GetPixel(t.Left, t.Top).ToArgb());
				Assert.Equal(Color.Black.ToArgb(), b.GetPixel(t.Right - 1, t.Bottom - 1).ToArgb());
				Assert.NotEqual(Color.Black.ToArgb(), b.GetPixel(t.Right, t.Top + 5).ToArgb());

				// one tick per value, TickHeight rows below the thumb
				int text = SystemColors.ControlText.ToArgb(), ticks = 0, first = -1;
				// This row lies two pixels below the thumb.
				int row = t.Bottom + 2;
				for (int x = 1; x < b.Width; x++)
					if (b.GetPixel(x, row).ToArgb() == text && b.GetPixel(x - 1, row).ToArgb() != text)
					{
						ticks++;
						if (first < 0)
							first = x;
					}
				// One tick per value in 0..10 gives 11.
				Assert.Equal(11, ticks);
				// With the thumb at value 0, the first tick lies under the thumb's middle: 11
				// pixels wide puts it about 5 pixels in.
				Assert.InRange(first, t.Left + 4, t.Left + 6);
				// The tick covers row to row + 2 and stops at row + 3, so it is 3 pixels high.
				Assert.Equal(text, b.GetPixel(first, row + 2).ToArgb());
				Assert.NotEqual(text, b.GetPixel(first, row + 3).ToArgb());
			}
		}

		/// <summary>
		/// A bare container that places none of its children.
		/// </summary>
		class Panel : NUIElementContainer { }

		[Fact]
		public void TrackBarInAPanelLaysItsThumbOutForANewThumbSize()
		{
			// the panel places no children, so the bar has to move its own thumb
			Panel panel = new Panel();
			NTrackBarElement bar = new NTrackBarElement();
			panel.AddChild(bar);
			m_Host.Bounds = new Rectangle(10, 10, 200, 45);
			m_Form.Controls.Add(m_Host);
			m_Host.Element = panel;
			// The bar's bounds are set by hand, because the panel does not lay it out.
			bar.Bounds = new Rectangle(0, 0, 200, 45);
			m_Form.Show();
			Application.DoEvents();

			bar.ThumbSize = new Size(15, 22);
			// Changing ThumbSize must move and resize the thumb at once: value 0 puts it at the
			// shaft's left, at y 6, 15x22.
			Assert.Equal(new Rectangle(bar.GetShaftBounds().Left, 6, 15, 22), bar.Thumb.Bounds);
		}
	}
}
