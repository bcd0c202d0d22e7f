/*
 * Checks the pixels the default renderer paints for elements shown through an ItemsTests.StripHost
 * on a real form. The constructor places the host and shows the form. Each test then sets the
 * host's Element, drives it through the host's Mouse helper where needed, and reads pixels back
 * from Snapshot. RenderTests.Ink turns a region of a bitmap into the bounding box of the pixels
 * that match a test, so checks can be about where ink lands rather than exact images. Dispose
 * closes the form, so each test's form goes away with it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.GraphicsCore.Shapes;
using Xunit;

namespace Nevron.UI.Tests
{
	// What the default renderer paints: styles, checked tool items, caption glyphs and turned text,
	// each in an element shown by an NUIElementHost on a form.
	public class PaintTests : IDisposable
	{
		/// <summary>
		/// Created per test instance and disposed in Dispose, which also disposes the host it
		/// contains.
		/// </summary>
		readonly Form m_Form = new Form();
		readonly ItemsTests.StripHost m_Host = new ItemsTests.StripHost();

		public PaintTests()
		{
			// The host sits 10 pixels into the form at 240x60, big enough for a tool bar row or a
			// caption.
			m_Host.Bounds = new Rectangle(10, 10, 240, 60);
			m_Form.Controls.Add(m_Host);
			m_Form.Show();
			// Lets the show and layout messages run, so the host has a handle and a size before
			// any test paints it.
			Application.DoEvents();
		}

		public void Dispose()
		{
			m_Form.Dispose();
		}

		Bitmap Snapshot()
		{
			// Pending invalidations are processed first, so the capture shows the element's latest
			// state rather than the last painted one.
			Application.DoEvents();
			// The bitmap is exactly the host's size, so the tests read element Bounds directly as
			// bitmap coordinates.
			Bitmap bitmap = new Bitmap(m_Host.Width, m_Host.Height);
			m_Host.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
			return bitmap;
		}

		[Fact]
		public void StyleOfAContainerPaintsItsFillStrokeAndShape()
		{
			ItemsTests.ToolBar bar = new ItemsTests.ToolBar();
			NUIStyle style = new NUIStyle();
			style.FillStyle = new NColorFillStyle(Color.Orange);
			style.StrokeStyle = new NStrokeStyle(1, Color.Blue);
			style.Shape = new NRoundedRectShape();
			bar.Style = style;
			m_Host.Element = bar;

			using (Bitmap b = Snapshot())
			{
				Rectangle r = bar.Bounds;
				// The centre of the bar must be the solid fill colour.
				Assert.Equal(Color.Orange.ToArgb(), b.GetPixel(r.Left + r.Width / 2, r.Top + r.Height / 2).ToArgb());
				// The middle of the top edge lies on the outline, so it carries the stroke colour.
				Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(r.Left + r.Width / 2, r.Top).ToArgb());
				// The corner pixel is outside the rounded shape, so the stroke does not reach it.
				Assert.NotEqual(Color.Blue.ToArgb(), b.GetPixel(r.Left, r.Top).ToArgb()); // the rounded corner
			}
		}

		[Fact]
		public void CheckedToolItemLooksCheckedNormalAndHot()
		{
			ItemsTests.ToolBar bar = new ItemsTests.ToolBar();
			NButtonItem item = new NButtonItem();
			item.Text = "One";
			item.AutoCheck = true;
			bar.AddChild(item);
			m_Host.Element = bar;
			bar.PerformLayout();

			// hot and then normal, after one click (checked) and after the next (unchecked)
			Point p = new Point(item.Left + item.Width / 2, item.Top + item.Height / 2), face = new Point(item.Left + 2, item.Top + 2);
			// looks[click, 0] is the hot look and looks[click, 1] the normal look; click 0 is
			// checked, click 1 unchecked.
			int[,] looks = new int[2, 2];
			for (int click = 0; click < 2; click++)
			{
				// The pointer is moved onto the item before the press, so the item is hot when it
				// is clicked.
				m_Host.Mouse("move", p.X, p.Y);
				m_Host.Mouse("move", p.X, p.Y);
				m_Host.Mouse("down", p.X, p.Y, MouseButtons.Left);
				m_Host.Mouse("up", p.X, p.Y, MouseButtons.Left);
				// AutoCheck toggles Checked on every click: the first click sets it, the second
				// clears it.
				Assert.Equal(click == 0, item.Checked);
				using (Bitmap b = Snapshot())
					looks[click, 0] = b.GetPixel(face.X, face.Y).ToArgb();
				// The bottom-right pixel of the host lies outside the item, so the item must drop
				// back to Normal.
				m_Host.Mouse("move", m_Host.Width - 1, m_Host.Height - 1);
				Assert.Equal(ItemState.Normal, item.ItemState);
				using (Bitmap b = Snapshot())
					looks[click, 1] = b.GetPixel(face.X, face.Y).ToArgb();
			}
			// A checked hot item must not look like an unchecked hot one.
			Assert.NotEqual(looks[1, 0], looks[0, 0]);
			// The same holds for the normal look: checked and unchecked differ.
			Assert.NotEqual(looks[1, 1], looks[0, 1]);
		}

		[Fact]
		public void CaptionButtonGlyphTakesItsGlyphSize()
		{
			NCaptionElement caption = new NCaptionElement();
			NCaptionButtonItem close = new NCaptionButtonItem();
			close.Glyph = CommonGlyphs.Close;
			close.GlyphSize = new Size(5, 5);
			caption.AddChild(close);
			m_Host.Element = caption;

			using (Bitmap b = Snapshot())
			{
				// Only ControlText pixels inside the button's own bounds count, so the caption's
				// background does not widen the box.
				Rectangle ink = RenderTests.Ink(b, close.Bounds, c => c.ToArgb() == SystemColors.ControlText.ToArgb());
				Assert.InRange(ink.Width, 5, 6); // the close glyph's lines are a pixel long
				Assert.InRange(ink.Height, 5, 6);
			}
		}

		[Fact]
		public void TurnedTextOfAnItemLandsInItsCacheAndBitmap()
		{
			ItemsTests.ToolBar bar = new ItemsTests.ToolBar();
			NButtonItem one = new NButtonItem(), two = new NButtonItem();
			one.Text = "One";
			two.Text = "Two";
			bar.AddChild(one);
			bar.AddChild(two);
			bar.ItemLayout = ItemLayout.VerticalStack; // turns the text by 90 degrees
			m_Host.Element = bar;
			bar.PerformLayout();
			// The vertical stack gives the second item 90-degree text and places it below the
			// first, taller than wide.
			Assert.Equal(TextOrientation.Vertical90, two.TextOrientation);
			Assert.True(two.Top > 0 && two.Height > two.Width);

			// Dark means non-transparent with brightness under 0.3, so the background and faint
			// antialiased fringes are not counted as text.
			Func<Color, bool> dark = c => c.A > 0 && c.GetBrightness() < 0.3f;
			using (Graphics g = m_Host.CreateGraphics())
			{
				// The render cache is built against a Graphics of the host and must already hold
				// the turned text.
				Bitmap cache = (Bitmap)two.GetRenderCache(g);
				Assert.False(RenderTests.Ink(cache, new Rectangle(Point.Empty, cache.Size), dark).IsEmpty);
			}
			// GetBitmap paints the item on its own, and it must show the text too.
			using (Bitmap b = two.GetBitmap())
				Assert.False(RenderTests.Ink(b, new Rectangle(Point.Empty, b.Size), dark).IsEmpty);

			// turned rich text through a Graphics moved up by 50 pixels
			NStyle style = new NStyle();
			style.TextStyle = new NTextStyle();
			using (Bitmap b = new Bitmap(60, 220))
			{
				using (Graphics g = Graphics.FromImage(b))
				{
					// Moving the origin up by 50 means the rectangle at y 55 is drawn at y 5 in
					// the bitmap.
					g.TranslateTransform(0, -50);
					NTextRenderer.DrawRichText(g, new Rectangle(5, 55, 40, 150), "Hello", style, TextOrientation.Vertical90);
				}
				Rectangle ink = RenderTests.Ink(b, new Rectangle(Point.Empty, b.Size), dark);
				// The ink must lie inside the rectangle shifted by the transform, 5,5,40,150,
				// which shows the turned drawing keeps the Graphics' existing transform. The
				// message reports the ink box on failure.
				Assert.True(!ink.IsEmpty && new Rectangle(5, 5, 40, 150).Contains(ink), ink.ToString());
			}
		}
	}
}
