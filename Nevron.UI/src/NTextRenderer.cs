/*
 * Measures and paints text in three ways: plain text through the Win32 DrawText call on the
 * Graphics' device context, plain text through GDI+ DrawString, and markup text built into a text
 * document, laid out in a root frame and rendered through the device shared by NGdiCache. The GDI
 * paths turn the Font into a LOGFONT whose quality follows the Graphics' TextRenderingHint and
 * select it into the HDC. They then restore the old font and delete the new one. Vertical text
 * comes either from drawing into a bitmap that is then rotated, or from rotating the Graphics
 * transform.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using Nevron.Utility;
using Nevron.GraphicsCore;
using Nevron.GraphicsCore.Text;
using Nevron.GraphicsCore.Text.View;
using Nevron.GraphicsCore.Text.Builders;

namespace Nevron.UI
{
#region NTextRenderer
	public sealed class NTextRenderer
	{
		/// <summary>
		/// Only static members are used, so no instance is ever needed.
		/// </summary>
		private NTextRenderer()
		{
		}

		/// <summary>
		/// Returns the extent DrawText computes for text inside r. Null or empty text, or a
		/// rectangle without positive width and height, gives Size.Empty; flags are DrawText format
		/// flags.
		/// </summary>
		public static Size MeasureText(Graphics g, Rectangle r, string text, Font f, int flags)
		{
			if (text == null || text.Length == 0)
			{
				return Size.Empty;
			}

			if (r.Width <= 0 || r.Height <= 0)
			{
				return Size.Empty;
			}

			// Initialize the logfont structure from the Windows Forms font object
			NGdi32.LOGFONT logFont  = new NGdi32.LOGFONT();
			f.ToLogFont(logFont, g);
			// The FontQuality ordinal is cast straight into lfQuality, so the enum's member order
			// decides the quality requested.
			logFont.lfQuality = ( byte )GetFontQuality( g );

			// Get the HDC for the specified Graphics object
			NHdcWrapper wrapper = new NHdcWrapper(g);
			IntPtr hdc = wrapper.GetHdc();

			// Create a Windows font object and select it into the specified DC 
			// IN order to obtain string size information
			IntPtr hfont = NGdi32.CreateFontIndirect(logFont);

			// Setup DrawTextEx parameters
			NWin32.RECT r1 = new NWin32.RECT();
			r1.left		= r.Left;
			r1.right	= r.Right;
			r1.top		= r.Top;
			r1.bottom	= r.Bottom;

			IntPtr holdFont = NGdi32.SelectObject(hdc, hfont);
			// DT_CALCRECT makes DrawText only update r1 to the text's extent, without painting.
			flags |= NUser32.DT_CALCRECT;
			flags &= ~(NUser32.DT_CENTER | NUser32.DT_VCENTER);
			NUser32.DrawText( hdc, text, text.Length, ref r1, flags );
			// The previous font is selected back before the new one is deleted, since a font still
			// selected into a DC should not be deleted.
			NGdi32.SelectObject(hdc, holdFont);
			NGdi32.DeleteObject(hfont);
			wrapper.Dispose();
			// Example: for r at (10,5), if DrawText moves r1's right edge to 58 and its bottom to
			// 18, the result is 48 by 13.
			return new Size(r1.right - r1.left, r1.bottom - r1.top);
		}

		/// <summary>
		/// Builds a document from text with a new builder and lays it out in a root frame sized to
		/// r. Returns the laid-out width and height, each truncated after adding one, so 52.3 by
		/// 14.0 gives 53 by 15.
		/// </summary>
		public static Size MeasureRichText(l11lIlIIll device, Rectangle r, string text, NStyle style)
		{
			l1lI1Il1I rootFrame				= new l1lI1Il1I(new NMarginsF(0, 0, 0, 0));
			rootFrame.ViewSize              = new NSizeF(r.Width, r.Height);
			l1lI1l1l1l layoutContext        = new l1lI1l1l1l(device);
			layoutContext.DisplayNonVisibleAtoms = false;
			NXmlTextDocumentBuilder builder	= new NXmlTextDocumentBuilder();
			NTextDocument doc				= builder.Build(text);
			doc.Style = style;

			rootFrame.InsertRange(0, doc.CreateFrames(device, false));
			rootFrame.RecalcLayout(layoutContext);

			NRectangleF limit  = rootFrame.GetBounds();
			float       width  = rootFrame.l11lllII11().GetLength();

			// Frames and view state are released so the document keeps no layout from this
			// measurement.
			rootFrame.RemoveAllChildren();
			doc.ClearViewState();
			return new Size((int)(width + 1), (int)(limit.Height + 1));
		}

		public static void DrawText(Graphics g, Font f, Rectangle r, string text, Color fore, int flags)
		{
			if (r.Width <= 0 || r.Height <= 0) // nothing to paint
			{
				return;
			}

			if (text == null || text.Length == 0)
			{
				return;
			}

			// Initialize the logfont structure from the Windows Forms font object
			NGdi32.LOGFONT logFont  = new NGdi32.LOGFONT();
			f.ToLogFont(logFont, g);
			logFont.lfQuality = ( byte )GetFontQuality( g );

			// Get the HDC
			NHdcWrapper wrapper = new NHdcWrapper(g);
			IntPtr hdc = wrapper.GetHdc();

			// Create a Windows font object and select it into the specified DC
			IntPtr hfont = NGdi32.CreateFontIndirect(logFont);
						
			// Setup DrawTextEx parameters
			NWin32.RECT r1 = new NWin32.RECT();
			r1.left		= r.Left;
			r1.top		= r.Top;
			r1.right	= r1.left + r.Width;
			r1.bottom	= r1.top + r.Height;

			// Draw
			IntPtr holdFont = NGdi32.SelectObject(hdc, hfont);
			// TRANSPARENT keeps DrawText from filling the glyph cells with the DC's background
			// color; the old mode is put back after drawing.
			int oldBkMode = NGdi32.SetBkMode(hdc, NGdi32.TRANSPARENT);

			NGdi32.SetTextColor(hdc, NUser32.RGB(fore.R, fore.G, fore.B));
			NUser32.DrawText( hdc, text, text.Length, ref r1, flags );

			NGdi32.SelectObject(hdc, holdFont);
			NGdi32.SetBkMode(hdc, oldBkMode);
			NGdi32.DeleteObject(hfont);
			wrapper.Dispose();
		}

		/// <summary>
		/// Horizontal text goes straight to the GDI overload. Vertical text is first drawn
		/// horizontally into an offscreen bitmap, which is then rotated and drawn into r.
		/// </summary>
		public static void DrawText(Graphics g, Font f, Rectangle r, string text, Color fore, int flags, TextOrientation orientation)
		{
			if (r.Width <= 0 || r.Height <= 0) // nothing to paint
			{
				return;
			}

			if (text == null || text.Length == 0)
			{
				return;
			}

			if (orientation == TextOrientation.Horizontal)
			{
				NTextRenderer.DrawText(g, f, r, text, fore, flags);
				return;
			}

			// Draw the rotated text
			Size s = new Size(r.Height, r.Width);
			// A new bitmap starts fully transparent, so only the glyphs show when it is drawn onto
			// g.
			Bitmap b = new Bitmap(s.Width, s.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
				
			Graphics bmpG = Graphics.FromImage(b);
			NTextRenderer.DrawText(bmpG, f, new Rectangle(Point.Empty, s), text, fore, flags);

			switch (orientation)
			{
				case TextOrientation.Vertical90:
					b.RotateFlip(RotateFlipType.Rotate90FlipNone);
					break;
				case TextOrientation.Vertical270:
					b.RotateFlip(RotateFlipType.Rotate270FlipNone);
					break;
			}

			g.DrawImage(b, r);

			bmpG.Dispose();
			b.Dispose();
		}

		/// <summary>
		/// Draws with the shared brush from NGdiCache, whose color is overwritten with c on every
		/// call. Vertical orientations draw into r1, a rectangle at the origin with swapped sides,
		/// through a rotated transform.
		/// </summary>
		public static void DrawTextGdiPlus(Graphics g, Font f, Rectangle r, string text, Color c, TextOrientation orientation, StringFormat format)
		{
			if (r.Width <= 0 || r.Height <= 0) 
			{
				return;
			}
			
			SolidBrush brush = NGdiCache.SharedBrush;
			brush.Color = c;

			if (orientation == TextOrientation.Horizontal)
			{
				g.DrawString(text, f, brush, r, format);
				return;
			}

			Matrix m		= new Matrix();

			Size s = new Size(r.Height, r.Width);

			Rectangle r1 = new Rectangle(0, 0, s.Width, s.Height);
			switch (orientation)
			{
				case TextOrientation.Vertical90:
					// Example: for r = (10,20,30,100), translating to (40,20) and rotating by 90
					// maps local (x,y) to (40 − y, 20 + x). The 100 by 30 r1 therefore covers x
					// 10..40 and y 20..120, which is exactly r.
					m.Translate(r.Right, r.Top);
					m.Rotate(90, MatrixOrder.Prepend);
					break;
				case TextOrientation.Vertical270:
					// For the same r, this maps local (x,y) to (10 + y, 120 − x), so r1 again
					// covers exactly r, with the text reading bottom to top.
					m.Translate(r.Left, r.Bottom);
					m.Rotate(-90, MatrixOrder.Prepend);
					break;
			}
				
			Matrix holdMatrix = g.Transform;
			// The turn is applied first and the existing transform after it; the old transform is
			// restored right after drawing.
			m.Multiply(holdMatrix, MatrixOrder.Append);
			g.Transform = m;

			g.DrawString(text, f, brush, r1, format);

			g.Transform = holdMatrix;
			m.Dispose();
		}

		/// <summary>
		/// Draws with horizontal orientation.
		/// </summary>
		public static void DrawRichText(Graphics g, Rectangle r, string text, NStyle style)
		{
			DrawRichText(g, r, text, style, TextOrientation.Horizontal);
		}

		/// <summary>
		/// Lays out and renders markup text into r, optionally turned by 90 or 270 degrees. The
		/// shared device is attached to g for the call and detached at the end.
		/// </summary>
		public static void DrawRichText(Graphics g, Rectangle r, string text, NStyle style, TextOrientation to)
		{
			l11lIlIIll device				= NGdiCache.Device;
			Rectangle clipRect				= r;

			Matrix rotateMatrix				= new Matrix();
			switch (to)
			{
				case TextOrientation.Vertical90:
					rotateMatrix.Translate(r.Right, r.Top);
					rotateMatrix.Rotate(90, MatrixOrder.Prepend);
					// In the rotated coordinates, the area is r's size with the sides swapped,
					// placed at the origin; for Horizontal, clipRect stays r itself under an
					// identity matrix.
					clipRect = new Rectangle(0, 0, r.Height, r.Width);
					break;
				case TextOrientation.Vertical270:
					rotateMatrix.Translate(r.Left, r.Bottom);
					rotateMatrix.Rotate(-90, MatrixOrder.Prepend);
					clipRect = new Rectangle(0, 0, r.Height, r.Width);
					break;
			}

			Matrix holdMatrix = g.Transform;
			// When the caller's transform is identity, rotateMatrix is used alone, since appending
			// identity would change nothing.
			if (!holdMatrix.IsIdentity)
			{
				// The rotation is applied first and the caller's transform after it.
				rotateMatrix.Multiply(holdMatrix, MatrixOrder.Append);
			}

			g.Transform = rotateMatrix;

			device.Attach(g);

			l1lI1Il1I rootFrame				= new l1lI1Il1I(new NMarginsF(0, 0, 0, 0));
			rootFrame.ViewSize              = new NSizeF(clipRect.Size);
			l1lI1l1l1l layoutContext        = new l1lI1l1l1l(device);
			layoutContext.DisplayNonVisibleAtoms = false;
			
			NTextDocument doc = new NTextDocument();
			doc.Style = style;
			// Uses the shared DefaultXmlTextBuilder, whereas MeasureRichText creates a new builder
			// each time.
			DefaultXmlTextBuilder.Rebuild(doc, text);

			rootFrame.InsertRange(0, doc.CreateFrames(device, false));
			rootFrame.RecalcLayout(layoutContext);

			// The frame is first laid out against the view size, then given clipRect as its bounds
			// and as the render clip.
			NRectangleF r1 = new NRectangleF(clipRect);
			layoutContext.ClipRect = r1;
			rootFrame.SetBounds(r1);

			rootFrame.Render(layoutContext);
			
			// The caller's transform is restored before the frames and view state are released.
			g.Transform = holdMatrix;

			rootFrame.RemoveAllChildren();
			doc.ClearViewState();

			rotateMatrix.Dispose();
			device.Detach();
		}

		/// <summary>
		/// Maps each of the four GDI+ style flags present to its FontStyleEx counterpart: Regular
		/// gives 0, and Bold | Underline gives Bold | Underline.
		/// </summary>
		public static FontStyleEx FontStyleExFromFontStyle(FontStyle style)
		{
			FontStyleEx ex = 0;
			if ((style & FontStyle.Bold) == FontStyle.Bold)
			{
				ex |= FontStyleEx.Bold;
			}
            
			if ((style & FontStyle.Italic) == FontStyle.Italic)
			{
				ex |= FontStyleEx.Italic;
			}
            
			if ((style & FontStyle.Strikeout) == FontStyle.Strikeout)
			{
				ex |= FontStyleEx.Strikethrough;
			}
            
			if ((style & FontStyle.Underline) == FontStyle.Underline)
			{
				ex |= FontStyleEx.Underline;
			}

			return ex;
		}

		/// <summary>
		/// Lets GDI text follow the GDI+ rendering hint. A null Graphics, or any hint not listed,
		/// such as SystemDefault, gives Default.
		/// </summary>
		private static FontQuality GetFontQuality( Graphics g )
		{
			if( g == null )
				return FontQuality.Default;

			switch( g.TextRenderingHint )
			{
				case TextRenderingHint.SingleBitPerPixelGridFit:	// = 1
					return FontQuality.Proof;
				case TextRenderingHint.SingleBitPerPixel:			// = 2
					return FontQuality.Draft;
				case TextRenderingHint.AntiAliasGridFit:			// = 3
					return FontQuality.AntiAliased;
				case TextRenderingHint.AntiAlias:					// = 4
					return FontQuality.AntiAliased;
				case TextRenderingHint.ClearTypeGridFit:			// = 5
					// Version 5.1 or a later 5.x gives ClearTypeNatural; any other version, for
					// example 6.0, gives ClearType.
					Version ver = Environment.OSVersion.Version;
					if ((ver.Major == 5 && ver.Minor >= 1))
						return FontQuality.ClearTypeNatural;	
					else
						return FontQuality.ClearType;
				default:
					return FontQuality.Default;
			}
		}

		/// <summary>
		/// Shared by every DrawRichText call; MeasureRichText does not use it.
		/// </summary>
		public static NXmlTextDocumentBuilder DefaultXmlTextBuilder = new NXmlTextDocumentBuilder();

		/// <summary>
		/// Ordinals 0 through 6 go into LOGFONT.lfQuality and match the Win32 font quality
		/// constants in this order, so reordering the members changes the quality requested.
		/// </summary>
		enum FontQuality
		{
			Default,
			Draft,
			Proof,
			NonAntiAliased,
			AntiAliased,
			ClearType,
			ClearTypeNatural
		}
	}

	#endregion	
}
