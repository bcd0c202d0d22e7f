/*
 * Draws small UI glyphs pixel by pixel into a Graphics within given bounds: caption buttons,
 * arrows, check marks, radio buttons, pins and an ellipsis. DrawGlyph maps a CommonGlyphs value to
 * the individual methods. Arrows go through DrawArrow, which either fills a triangle or falls back
 * to the stepped outline of DrawSingleArrow. DrawDoubleArrow draws two single arrows offset by 3
 * pixels. Most methods borrow NGdiCache.SharedPen or SharedBrush and overwrite its Color first, so
 * their colour stays on the shared object afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// This class provides methods for drawing of common glyphs.
	/// </summary>

	public sealed class NGlyphRenderer
	{
		#region Constructor

		private NGlyphRenderer()
		{ 
		}

		#endregion

		#region Public Static Methods

		public static void DrawGlyph(Graphics g,
			Rectangle bounds, 
			CommonGlyphs style, 
			Color c,
			bool filled)
		{
			// Only the arrow cases use filled. A style with no case here draws nothing.
			switch(style)
			{ 
				case CommonGlyphs.Close:
					DrawCloseGlyph(g, bounds, c);
					break;
				case CommonGlyphs.Minimize:
					DrawMinimizeGlyph(g, bounds, c);
					break;
				case CommonGlyphs.Maximize:
					DrawMaximizeGlyph(g, bounds, c);
					break;
				case CommonGlyphs.Restore:
					DrawRestoreGlyph(g, bounds, c);
					break;
				case CommonGlyphs.Down:
					DrawArrow(g, bounds, Direction.Bottom, c, filled);
					break;
				case CommonGlyphs.Up:
					DrawArrow(g, bounds, Direction.Top, c, filled);
					break;
				case CommonGlyphs.Left:
					DrawArrow(g, bounds, Direction.Left, c, filled);
					break;
				case CommonGlyphs.Right:
					DrawArrow(g, bounds, Direction.Right, c, filled);
					break;
				case CommonGlyphs.More:
					DrawMoreGlyph(g, bounds, c);
					break;
				case CommonGlyphs.PinDown:
					DrawPinGlyph(g, bounds, c, Direction.Bottom);
					break;
				case CommonGlyphs.PinLeft:
					DrawPinGlyph(g, bounds, c, Direction.Left);
					break;
		
			}
		}
		public static void DrawSingleArrow(Graphics g,
			Rectangle bounds,
			Direction dir, 
			Color c)
		{
			// determine skip width
			int height = bounds.Height;
			// The unrotated shape is a right-pointing chevron of 2-pixel horizontal segments. For
			// height 8, skipWidth is 4 and the chevron covers 7 rows (2*4-1), with its tip 3
			// pixels right of the left edge.
			int skipWidth = height/2;

			// create pen
			Pen pen = NGdiCache.SharedPen;
			pen.Color = c;

			int x = bounds.Left;
			int y = bounds.Top;

			float tx = x + bounds.Width/2.0f;
			float ty = y + bounds.Height/2.0f;

			// prepare transformation
			Matrix ct = g.Transform;
			Matrix m = new Matrix();

			// Right needs no rotation because the drawing below already points right. Other
			// directions rotate about the centre of bounds.
			bool changeTransform = true;
			switch(dir)
			{ 
				case Direction.Right:
					changeTransform = false;
					break;
				case Direction.Bottom:
					m.RotateAt(90, new PointF(tx, ty));
					break;
				case Direction.Top:
					m.RotateAt(-90, new PointF(tx, ty));
					break;
				case Direction.Left:
					m.RotateAt(180, new PointF(tx, ty));
					break;
			}

			if (changeTransform)
			{
				if(!ct.IsIdentity)
				{
					// multiply the two transforms
					m.Multiply(ct, MatrixOrder.Append);
				}
				g.Transform = m;
			}
			
			// Draws the upper diagonal going down and to the right, one row per step.
			for (int i = 0; i < skipWidth; i++)
			{
				g.DrawLine(pen, x, y, x + 1, y);
				// The break leaves x and y on the tip segment instead of moving one step past it.
				if(i == skipWidth - 1)
					break;
				x++;
				y++;
			}

			// Moves back one column and down one row, so the lower diagonal starts just under the
			// tip.
			x--;
			y++;

			// One fewer row, so the tip row is not drawn twice.
			skipWidth--;

			for (int i = 0; i < skipWidth; i++)
			{
				g.DrawLine(pen, x, y, x + 1, y);
				x--;
				y++;
			}
			if (changeTransform)
			{
				// Restores the caller's transform. A missing restore would leave later drawing
				// rotated.
				g.Transform = ct;
			}

			m.Dispose();
			ct.Dispose();
		}
		/// <summary>
		/// A triangle spanning bounds, its tip on the side dir names (filled), or the single arrow
		/// outline.
		/// </summary>
		public static void DrawArrow(Graphics g, Rectangle r, Direction dir, Color c, bool filled)
		{
			if (!filled)
			{
				DrawSingleArrow(g, r, dir, c);
				return;
			}

			// For r = (0,0,8,8) and Right, the points are (8,4), (0,0) and (0,8). The filled
			// triangle spans the whole rectangle, while the outline form uses only half the height
			// for each diagonal.
			float cx = r.Left + r.Width / 2f, cy = r.Top + r.Height / 2f;
			PointF[] points;
			switch (dir)
			{
				case Direction.Left:
					points = new PointF[] { new PointF(r.Left, cy), new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom) };
					break;
				case Direction.Right:
					points = new PointF[] { new PointF(r.Right, cy), new PointF(r.Left, r.Top), new PointF(r.Left, r.Bottom) };
					break;
				case Direction.Top:
					points = new PointF[] { new PointF(cx, r.Top), new PointF(r.Left, r.Bottom), new PointF(r.Right, r.Bottom) };
					break;
				case Direction.Bottom:
					points = new PointF[] { new PointF(cx, r.Bottom), new PointF(r.Left, r.Top), new PointF(r.Right, r.Top) };
					break;
				default:
					return;
			}
			SolidBrush brush = NGdiCache.SharedBrush;
			brush.Color = c;
			g.FillPolygon(brush, points);
		}
		public static void DrawDoubleArrow(Graphics g, Rectangle bounds,Direction dir, Color c)
		{
			// The second arrow is shifted 3 pixels toward the arrow's direction. With an unlisted
			// direction both offsets stay 0 and the two arrows overlap. bounds is a struct copy,
			// so Offset does not change the caller's rectangle.
			int xOffset = 0;
			int yOffset = 0;

			switch(dir)
			{ 
				case Direction.Right:
					xOffset = 3;
					break;
				case Direction.Left:
					xOffset = -3;
					break;
				case Direction.Bottom:
					yOffset = 3;
					break;
				case Direction.Top:
					yOffset = -3;
					break;
			}

			DrawSingleArrow(g, bounds, dir, c);
			bounds.Offset(xOffset, yOffset);
			DrawSingleArrow(g, bounds, dir, c);
		}
		public static void DrawCheckGlyph(Graphics g, Rectangle bounds, Color c, int strength)
		{
			// create pen
			Pen pen = NGdiCache.SharedPen;
			pen.Width = 1;
			pen.Color = c;	

			// strength is the vertical length, in pixels, of each column of the stroke, and it
			// never drops below 2.
			if(strength < 2)
				strength = 2;
	
			RectangleF square = NLayoutHelper.GetSquare(bounds);
			float bottom = square.Bottom;
			float right = square.Right;
			float top = square.Top;
			float height = square.Height;
			float x = square.Left + 1;
			float y = square.Top + (float)Math.Round(height / 3);

			float y1 = y + strength - 1;

			// Example: a 12x12 square at the origin with strength 2 starts at x=1, y=4, y1=5. Six
			// descending columns are drawn at x=1 to 6, ending at x=7, y=10, y1=11.
			for(; y1  < bottom - 1; y1++)
			{
				g.DrawLine(pen, x, y, x, y1);
				x++;
				y++;
			}

			// Raises the rising stroke by 2 pixels so it joins the bottom of the falling one. In
			// the example it then draws columns x=7 to 10, from rows 8 to 9 up to rows 5 to 6.
			y -= 2;
			y1 -= 2;

			while(x < right - 1)
			{
				g.DrawLine(pen, x, y, x, y1);
				x ++;
				y--;
				y1--;
			}
		}
		public static void DrawRadioGlyph(Graphics g, 
			Rectangle bounds,
			Color fill,
			Color checkFill,
			Color border,
			bool check)
		{
			// create pen
			Pen pen = NGdiCache.SharedPen;
			pen.Width = 1;
			pen.Color = border;	

			SolidBrush brush = NGdiCache.SharedBrush;
			brush.Color = fill;
			SmoothingMode old = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			Rectangle square = NLayoutHelper.GetSquare(bounds);
			// Drops any odd pixel so the circle has even width and height, for example 13 becomes
			// 12. The 3-pixel inset below then leaves a 6-pixel dot.
			square.Width -= square.Width % 2;
			square.Height -= square.Height % 2;
			g.FillEllipse(brush, square);
			g.DrawEllipse(pen, square);

			if(check)
			{
				square.Inflate(-3, -3);
				brush.Color = checkFill;
				g.FillEllipse(brush, square);
			}

			g.SmoothingMode = old;
		}
		public static void DrawCloseGlyph(Graphics g, Rectangle bounds, Color c)
		{
			// get pen
			Pen pen = NGdiCache.SharedPen;
			pen.Color = c;

			// draw
			int right = bounds.Right;
			int x = bounds.Left;
			int y = bounds.Top;
			// Draws the first diagonal from the top-left, one 2-pixel segment per column across
			// the full width. For an 8x8 box it covers rows 0 to 7. The second loop mirrors it
			// from the bottom-left upward.
			while (x < right)
			{
				g.DrawLine(pen, x, y, x + 1, y);
				x++;
				y++;
			}

			x = bounds.Left;
			y = bounds.Bottom - 1;
			while (x < right)
			{
				g.DrawLine(pen, x, y, x + 1, y);
				x++;
				y--;
			}
		}
		public static void DrawMaximizeGlyph(Graphics g, Rectangle bounds, Color c)
		{
			// get pen
			Pen pen = NGdiCache.SharedPen;
			pen.Color = c;

			// draw
			bounds.Width -= 1;
			bounds.Height -= 1;
			g.DrawRectangle(pen, bounds);

			g.DrawLine(pen, bounds.Left + 1, bounds.Top + 1, bounds.Right - 1, bounds.Top + 1);
		}
		public static void DrawMinimizeGlyph(Graphics g, Rectangle bounds, Color c)
		{
			// get pen
			Pen pen = NGdiCache.SharedPen;
			pen.Color = c;

			// draw
			bounds.Width -= 1;
			bounds.Height -= 1;
			// A 2-pixel-thick bar along the bottom edge.
			g.DrawLine(pen, bounds.Left + 1, bounds.Bottom, bounds.Right, bounds.Bottom);
			g.DrawLine(pen, bounds.Left + 1, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
		}
		public static void DrawRestoreGlyph(Graphics g, Rectangle bounds, Color c)
		{
			// get pen
			Pen pen = NGdiCache.SharedPen;
			pen.Color = c;

			// draw
			bounds.Width -= 1;
			bounds.Height -= 1;

			// The front window is 3 pixels lower and 3 pixels narrower than bounds, and its right
			// edge sits at bounds.Right-3. The lines below draw only the visible parts of the back
			// window above and to the right: its left edge, a 2-pixel top, its right edge and a
			// short bottom stub that meets the front window.
			Rectangle rect = new Rectangle(bounds.Left, bounds.Top + 3, bounds.Width - 3, bounds.Height - 3);
			g.DrawRectangle(pen, rect);
			g.DrawLine(pen, rect.Left, rect.Top + 1, rect.Right, rect.Top + 1);

			g.DrawLine(pen, rect.Left + 2, rect.Top, rect.Left + 2, bounds.Top);
			g.DrawLine(pen, rect.Left + 2, bounds.Top, bounds.Right - 1, bounds.Top);
			g.DrawLine(pen, rect.Left + 2, bounds.Top + 1, bounds.Right - 1, bounds.Top + 1);
			g.DrawLine(pen, bounds.Right - 1, bounds.Top + 2, bounds.Right - 1, bounds.Bottom - 3);
			g.DrawLine(pen, bounds.Right - 3, bounds.Bottom - 3, bounds.Right - 1, bounds.Bottom - 3);
		}
		public static void DrawPinGlyph(Graphics g, Rectangle bounds, Color c, Direction dir)
		{
			// get pen
			Pen pen = NGdiCache.SharedPen;
			pen.Color = c;

			int left = bounds.Left;
			int top = bounds.Top;
			int width = bounds.Width;
			int height = bounds.Height;

			// Even sizes are shrunk by 1 and shifted so that a centre column exists. Width 10
			// becomes 9 starting one pixel in, with the needle at left+4 and 4 pixels on each
			// side.
			if(width % 2 == 0)
			{
				left++;
				width--;
			}
			if(height % 2 == 0)
			{
				top++;
				height--;
			}
			int right = left + width - 1;
			int bottom = top + height - 1;

			Rectangle rect;
			int w;
			switch(dir)
			{ 
				// The head box fills the upper half and has a doubled right edge. A crossbar runs
				// the full width and the needle runs down from it to the bottom. Directions
				// without a case draw nothing.
				case Direction.Bottom:
					w = height/2 + 1;
					rect = new Rectangle(left + 1, top, width - 3, w);
					g.DrawRectangle(pen, rect);
					g.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom);
					g.DrawLine(pen, left, rect.Bottom, right, rect.Bottom);
					g.DrawLine(pen, left + width/2, rect.Bottom, left + width/2, bottom);
					break;
				case Direction.Left:
					// The head box sits on the right, and the needle runs horizontally from the
					// left edge to the box's left side at mid-height.
					w = width/2 - 1;
					rect = new Rectangle(left + w, top + 1, width - w - 1, height - 3);
					g.DrawRectangle(pen, rect);
					g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);

					g.DrawLine(pen, rect.Left, top, rect.Left, bottom);
					g.DrawLine(pen, left, top + height/2, rect.Left, top + height/2);
					break;
			}
		}
		public static void DrawMoreGlyph(Graphics g,
			Rectangle bounds,
			Color fore)
		{
			Font font = Control.DefaultFont;

			// The default text format mask is combined with the centred and bottom flags, so the
			// "..." sits at the bottom centre of bounds.
			int flags = NGdiTextFormat.Default.FormatMask;
			flags |= (int)LayoutFlags.Centered;
			flags |= (int)DrawTextFlags.Bottom;
			NTextRenderer.DrawText(g, font, bounds, "...", fore, flags);
		}


		#endregion
	}
}
