/*
 * Paints the GraphicsCore and UI renderers into off-screen bitmaps and reads the pixels back, and
 * also covers resources, the flags editor, timers and a few utilities. Most tests draw into a
 * white bitmap from Draw and check it with Is, Any or Ink; Is compares exact ARGB values, while
 * Reddish and brightness checks allow for antialiasing. Ink is internal because PaintTests and
 * RangeTests' neighbours use it to find where text or glyphs landed. The nested types supply what
 * some tests need: StyledElement paints only through its style, History and Provider give it an
 * undo service, EditorContext plays the designer around the flags editor, and Ticks counts timer
 * callbacks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.GraphicsCore.Shapes;
using BindingFlags = System.Reflection.BindingFlags;
using Nevron.Utility;
using Xunit;

namespace Nevron.UI.Tests
{
	public class RenderTests
	{
		/// <summary>
		/// Built with FromArgb rather than the named colours. Color equality also compares names,
		/// and Assert.Equal on a Color, as in the undo check, needs exactly these values.
		/// </summary>
		static readonly Color Red = Color.FromArgb(255, 0, 0), Blue = Color.FromArgb(0, 0, 255);

		// A white bitmap painted by paint.
		static Bitmap Draw(int w, int h, Action<Graphics> paint)
		{
			// The bitmap is cleared to white first, so every non-white pixel was put there by
			// paint.
			Bitmap b = new Bitmap(w, h);
			using (Graphics g = Graphics.FromImage(b))
			{
				g.Clear(Color.White);
				paint(g);
			}
			return b;
		}

		static bool Is(Bitmap b, int x, int y, Color c)
		{
			// The comparison goes through ToArgb, so a named colour and an unnamed one with the
			// same channels count as equal.
			return b.GetPixel(x, y).ToArgb() == c.ToArgb();
		}

		static bool Any(Bitmap b, Func<Color, bool> match)
		{
			return !Ink(b, new Rectangle(Point.Empty, b.Size), match).IsEmpty;
		}

		static bool Reddish(Color c)
		{
			// Red must exceed both green and blue by more than 60. This accepts antialiased red on
			// white such as 255,128,128 but not a near-white 255,200,200.
			return c.R > c.G + 60 && c.R > c.B + 60;
		}

		// The bounding box of the pixels that are not white.
		static Rectangle Ink(Bitmap b)
		{
			// Everything that is not exactly white counts as ink.
			return Ink(b, new Rectangle(Point.Empty, b.Size), c => c.ToArgb() != Color.White.ToArgb());
		}

		// The bounding box of the pixels inside r that match.
		internal static Rectangle Ink(Bitmap b, Rectangle r, Func<Color, bool> match)
		{
			// right = -1 marks that nothing has matched yet; the scan is clipped to both r and the
			// bitmap.
			int l = int.MaxValue, t = int.MaxValue, right = -1, bottom = -1;
			for (int y = Math.Max(0, r.Top); y < Math.Min(b.Height, r.Bottom); y++)
				for (int x = Math.Max(0, r.Left); x < Math.Min(b.Width, r.Right); x++)
					if (match(b.GetPixel(x, y)))
					{
						l = Math.Min(l, x); t = Math.Min(t, y); right = Math.Max(right, x); bottom = Math.Max(bottom, y);
					}
			// The box is exclusive at right and bottom: a single match at 3,4 gives 3,4,1,1. With
			// no match it returns Rectangle.Empty.
			return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(l, t, right + 1, bottom + 1);
		}

		[Fact]
		public void GdiPlusTextStaysInItsRectangleAndTurnsWithTheOrientation()
		{
			// r is a wide box for horizontal text; tall is a narrow, tall box for turned text.
			Rectangle r = new Rectangle(10, 10, 100, 30), tall = new Rectangle(10, 10, 30, 150);
			NGdiPlusTextFormat centred = new NGdiPlusTextFormat();
			centred.HorizontalAlign = StringAlignment.Center;
			centred.VerticalAlign = StringAlignment.Center;
			using (Font f = new Font(FontFamily.GenericSansSerif, 10))
			using (StringFormat format = new StringFormat())
			{
				// Apply copies the centred alignments into the StringFormat that DrawTextGdiPlus
				// is given.
				centred.Apply(format);
				using (Bitmap b = Draw(120, 50, g => NTextRenderer.DrawTextGdiPlus(g, f, r, "WWW", Color.Black, TextOrientation.Horizontal, format)))
				{
					Rectangle ink = Ink(b);
					Assert.True(r.Contains(ink) && !ink.IsEmpty);
					Assert.InRange(ink.Left - r.Left - (r.Right - ink.Right), -3, 3); // centred by the applied format
				}

				// turned text runs down the tall rectangle: from the top at 90 degrees, from the
				// bottom at 270
				using (Bitmap b = Draw(50, 170, g => NTextRenderer.DrawTextGdiPlus(g, f, tall, "WWW", Color.Black, TextOrientation.Vertical90, StringFormat.GenericDefault)))
				{
					Rectangle ink = Ink(b);
					// At 90 degrees the text starts at the top, so all its ink ends above the
					// box's middle.
					Assert.True(tall.Contains(ink) && ink.Height > ink.Width && ink.Bottom < tall.Top + tall.Height / 2);
				}
				using (Bitmap b = Draw(50, 170, g => NTextRenderer.DrawTextGdiPlus(g, f, tall, "WWW", Color.Black, TextOrientation.Vertical270, StringFormat.GenericDefault)))
				{
					Rectangle ink = Ink(b);
					// At 270 degrees it starts at the bottom, so all its ink begins below the
					// middle.
					Assert.True(tall.Contains(ink) && ink.Height > ink.Width && ink.Top > tall.Top + tall.Height / 2);
				}
			}
		}

		[Fact]
		public void RichTextDropsTheMarkupMeasuresItsLinesAndPaintsInTheStyleColour()
		{
			NStyle style = new NStyle();
			style.TextStyle = new NTextStyle();
			style.TextStyle.FillStyle = new NColorFillStyle(Red);
			Rectangle r = new Rectangle(5, 5, 200, 100);
			// Both strings are measured against NGdiCache.Device. The second adds a line break and
			// a second "Hello".
			Size one = NTextRenderer.MeasureRichText(NGdiCache.Device, r, "<b>Hello</b>", style);
			Size two = NTextRenderer.MeasureRichText(NGdiCache.Device, r, "<b>Hello</b><br/>Hello", style);
			// The same widest line gives equal widths, and two lines must be more than one and a
			// half times the height of one.
			Assert.True(one.Width > 0 && two.Width == one.Width && two.Height > one.Height * 3 / 2);

			bool identity = false;
			// identity is read inside the paint callback after DrawRichText returns, so it shows
			// that the call leaves the Graphics' transform as it found it.
			using (Bitmap b = Draw(220, 120, g => { NTextRenderer.DrawRichText(g, r, "<b>Hello</b>", style); identity = g.Transform.IsIdentity; }))
			{
				Rectangle ink = Ink(b);
				// The ink is wider than tall and has red in it, taken from the style's text fill.
				Assert.True(r.Contains(ink) && !ink.IsEmpty && ink.Width > ink.Height && Any(b, Reddish) && identity);
			}
			// With Vertical90 the same word lays out taller than wide.
			using (Bitmap b = Draw(60, 220, g => NTextRenderer.DrawRichText(g, new Rectangle(5, 5, 40, 200), "Hello", style, TextOrientation.Vertical90)))
				Assert.True(Ink(b).Height > Ink(b).Width);
		}

		[Fact]
		public void GlyphsPaintInTheirColourInsideTheBounds()
		{
			// lines drawn a pixel long (the close glyph, turned arrows) and antialiased edges may
			// reach one pixel past the bounds
			Rectangle r = new Rectangle(4, 4, 12, 12), near = Rectangle.Inflate(r, 1, 1);
			// Every glyph is drawn both filled and unfilled into the same 12x12 box.
			foreach (CommonGlyphs glyph in Enum.GetValues(typeof(CommonGlyphs)))
			{
				if (glyph == CommonGlyphs.More)
					continue; // the ellipsis goes through GDI DrawText (Windows only)
				foreach (bool filled in new bool[] { true, false })
					using (Bitmap b = Draw(20, 20, g => NGlyphRenderer.DrawGlyph(g, r, glyph, Red, filled)))
					{
						Rectangle ink = Ink(b);
						// The failure message names the glyph and its ink box.
						Assert.True(!ink.IsEmpty && near.Contains(ink) && Any(b, c => c.ToArgb() == Red.ToArgb()), glyph + " " + ink);
						if (glyph == CommonGlyphs.Close)
							Assert.True(Is(b, 4, 4, Red) && Is(b, 15, 4, Red) && Is(b, 4, 15, Red));
					}
			}

			using (Bitmap b = Draw(20, 20, g => NGlyphRenderer.DrawCheckGlyph(g, r, Red, 2)))
				Assert.True(Any(b, c => c.ToArgb() == Red.ToArgb()) && near.Contains(Ink(b)));
			// the antialiased rim is reddish
			using (Bitmap b = Draw(20, 20, g => NGlyphRenderer.DrawRadioGlyph(g, r, Color.White, Blue, Red, true)))
				Assert.True(Is(b, 10, 10, Blue) && Reddish(b.GetPixel(4, 10)) && near.Contains(Ink(b)));
			using (Bitmap b = Draw(20, 20, g => NGlyphRenderer.DrawRadioGlyph(g, r, Color.Yellow, Blue, Red, false)))
				Assert.True(Is(b, 10, 10, Color.Yellow));
		}

		[Fact]
		public void BordersRunAlongTheEdgesInTheirColourPairs()
		{
			// lightLight is 255,255,254 so it can be told from the white background, and face
			// 1,2,3 from every other colour here.
			Color light = Color.FromArgb(200, 200, 200), lightLight = Color.FromArgb(255, 255, 254);
			Color dark = Color.FromArgb(100, 100, 100), darkDark = Color.FromArgb(10, 10, 10), face = Color.FromArgb(1, 2, 3), none = Color.White;
			// style -> outer top-left, outer bottom-right, inner top-left, inner bottom-right
			object[][] cases =
			{
				new object[] { BorderStyle3D.Flat, face, face, none, none },
				new object[] { BorderStyle3D.RaisedInner, light, dark, none, none },
				new object[] { BorderStyle3D.RaisedOuter, lightLight, darkDark, none, none },
				new object[] { BorderStyle3D.SunkenInner, darkDark, light, none, none },
				new object[] { BorderStyle3D.SunkenOuter, dark, lightLight, none, none },
				new object[] { BorderStyle3D.Raised, lightLight, darkDark, light, dark },
				new object[] { BorderStyle3D.Sunken, dark, lightLight, darkDark, light },
				new object[] { BorderStyle3D.Etched, dark, lightLight, lightLight, dark },
			};
			// Each case draws a 20x20 border. The outer ring is pixel 0 and 19 on each side, the
			// inner ring pixel 1 and 18, and the centre must stay white because the border fills
			// nothing inside.
			foreach (object[] c in cases)
				using (Bitmap b = Draw(20, 20, g => NBorderRenderer.DrawBorder3D(g, (BorderStyle3D)c[0], new Rectangle(0, 0, 20, 20), face, light, lightLight, dark, darkDark)))
				{
					string s = c[0].ToString();
					Assert.True(Is(b, 0, 10, (Color)c[1]) && Is(b, 10, 0, (Color)c[1]), s);
					Assert.True(Is(b, 19, 10, (Color)c[2]) && Is(b, 10, 19, (Color)c[2]), s);
					Assert.True(Is(b, 1, 10, (Color)c[3]) && Is(b, 10, 1, (Color)c[3]), s);
					Assert.True(Is(b, 18, 10, (Color)c[4]) && Is(b, 10, 18, (Color)c[4]) && Is(b, 10, 10, none), s);
				}

			// a dotted outline: some pixels of the top edge are drawn, some are skipped
			using (Bitmap b = Draw(20, 20, g => NBorderRenderer.DrawFocusRect(g, new Rectangle(2, 2, 15, 15), Red)))
			{
				// Counts the red pixels on the top edge, x 2 to 17, which is 16 pixels.
				int drawn = 0;
				for (int x = 2; x <= 17; x++)
					drawn += Is(b, x, 2, Red) ? 1 : 0;
				// Between 3 and 13 of 16 means the line is broken, neither solid nor missing.
				Assert.InRange(drawn, 3, 13);
				// A 15x15 rectangle at 2,2 reaches pixel 17, so its ink fits 2,2,16,16, and the
				// inside stays white.
				Assert.True(Is(b, 10, 10, none) && new Rectangle(2, 2, 16, 16).Contains(Ink(b)));
			}
		}

		[Fact]
		public void ImageRenderInfoAppliesOpacityGrayAndDisabledAndTiles()
		{
			// The 4x4 red image is stretched over an 8x8 target.
			Rectangle all = new Rectangle(0, 0, 8, 8);
			using (Bitmap red = Draw(4, 4, g => g.Clear(Red)))
			{
				NImageRenderInfo info = new NImageRenderInfo(red, Rectangle.Empty);
				info.ImageSizeMode = ImageSizeMode.Stretch;
				// At half opacity over white, red stays 255 while green and blue come out near
				// 127.
				info.Opacity = 0.5f;
				using (Bitmap b = Draw(8, 8, g => info.DrawImage(g, all)))
				{
					Color half = b.GetPixel(4, 4);
					Assert.True(half.R == 255 && half.G > 100 && half.G < 160 && half.G == half.B);
				}
				info.Opacity = 1;
				info.GrayScale = true;
				// Gray scale at intensity 0 gives an equal-channel gray darker than 120.
				info.GrayScaleIntensity = 0;
				using (Bitmap b = Draw(8, 8, g => info.DrawImage(g, all)))
				{
					Color gray = b.GetPixel(4, 4);
					Assert.True(gray.R == gray.G && gray.G == gray.B && gray.R < 120);
				}
				info.GrayScale = false;
				info.Disabled = true;
				// The background is black here, so the disabled look is checked as a mid gray
				// between 40 and 140.
				using (Bitmap b = Draw(8, 8, g => { g.Clear(Color.Black); info.DrawImage(g, all); }))
				{
					Color disabled = b.GetPixel(4, 4);
					Assert.True(disabled.R == disabled.G && disabled.G == disabled.B && disabled.R > 40 && disabled.R < 140);
				}
			}

			// a two-colour image (red left half, blue right half) tiles from the bounds' corner;
			// TileFlipX mirrors every second tile
			Rectangle strip = new Rectangle(3, 1, 16, 2);
			using (Bitmap pair = Draw(4, 2, g => { g.Clear(Red); g.FillRectangle(Brushes.Blue, 2, 0, 2, 2); }))
			{
				NImageRenderInfo info = new NImageRenderInfo(pair, Rectangle.Empty);
				info.ImageSizeMode = ImageSizeMode.Tile;
				using (Bitmap b = Draw(20, 4, g => info.DrawImage(g, strip)))
					Assert.True(Is(b, 3, 1, Red) && Is(b, 5, 1, Blue) && Is(b, 7, 1, Red) && Is(b, 9, 1, Blue) && Is(b, 2, 1, Color.White) && Is(b, 5, 0, Color.White));
				info.ImageSizeMode = ImageSizeMode.TileFlipX;
				using (Bitmap b = Draw(20, 4, g => info.DrawImage(g, strip)))
					Assert.True(Is(b, 3, 1, Red) && Is(b, 7, 1, Blue) && Is(b, 9, 1, Red) && Is(b, 11, 1, Red));

				// the texture renderer anchors its brush at the rectangle's corner too
				using (TextureBrush brush = new TextureBrush(pair))
				using (Bitmap b = Draw(20, 4, g => NTextureRenderer.FillRect(g, strip, brush)))
					Assert.True(Is(b, 3, 1, Red) && Is(b, 5, 1, Blue) && Is(b, 7, 1, Red));
			}
		}

		[Fact]
		public void SegmentedImageKeepsTheCornersAndStretchesTheRest()
		{
			// 12x12: 3-pixel red corners, green edges, blue inside
			Bitmap image = Draw(12, 12, g =>
			{
				g.Clear(Color.Lime);
				g.FillRectangle(Brushes.Blue, 3, 3, 6, 6);
				foreach (Point p in new Point[] { new Point(0, 0), new Point(9, 0), new Point(0, 9), new Point(9, 9) })
					g.FillRectangle(Brushes.Red, p.X, p.Y, 3, 3);
			});
			NSegmentedImage segmented = new NSegmentedImage();
			segmented.Image = image;
			// Margins of 3 on every side cut the image into nine parts matching the painted
			// layout.
			segmented.SetMargins(3, 3, 3, 3);
			Rectangle r = new Rectangle(0, 0, 40, 30);
			using (Bitmap b = Draw(40, 30, g => segmented.Paint(g, r)))
			{
				// Each corner is copied at its own 3x3 size into the matching corner of the 40x30
				// target, for example 37..39 by 27..29.
				Assert.True(Is(b, 0, 0, Red) && Is(b, 2, 2, Red) && Is(b, 37, 27, Red) && Is(b, 39, 29, Red) && Is(b, 37, 2, Red));
				Assert.False(Is(b, 4, 1, Red) || Is(b, 1, 4, Red) || Is(b, 35, 28, Red)); // the corners keep their 3 pixels
				// The lime edges are stretched along each side between the corners.
				Assert.True(Is(b, 20, 1, Color.Lime) && Is(b, 1, 15, Color.Lime) && Is(b, 38, 15, Color.Lime) && Is(b, 20, 28, Color.Lime));
				// The blue middle is stretched over 3..36 by 3..26.
				Assert.True(Is(b, 8, 8, Blue) && Is(b, 31, 21, Blue) && Is(b, 20, 15, Blue));
			}
			// only the selected segments are painted
			using (Bitmap b = Draw(40, 30, g => segmented.Paint(g, r, ImageSegment.Inner)))
				Assert.Equal(new Rectangle(3, 3, 34, 24), Ink(b));
			// margin changes through the padding recut the source
			segmented.Margins.All = 0;
			using (Bitmap b = Draw(40, 30, g => segmented.Paint(g, r)))
				Assert.True(Is(b, 4, 3, Red) && Is(b, 20, 15, Blue));
			segmented.Dispose();
		}

		[Fact]
		public void ImageSetCutsItsFiveStateImagesFromAStrip()
		{
			// Five 4x4 cells side by side in a 20x4 strip, one colour each.
			Color[] colors = { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 128, 0), Color.FromArgb(0, 0, 255), Color.FromArgb(255, 255, 0), Color.FromArgb(128, 128, 128) };
			using (Bitmap strip = Draw(20, 4, g =>
			{
				for (int i = 0; i < 5; i++)
					using (SolidBrush brush = new SolidBrush(colors[i]))
						g.FillRectangle(brush, i * 4, 0, 4, 4);
			}))
			{
				NUIItemImageSet set = new NUIItemImageSet();
				set.ImageStrip = strip; // no strip size yet: nothing is cut
				Assert.Null(set.NormalImage);

				// The strip is set again after the size, because the cutting happens when the
				// strip is assigned.
				set.ImageStripSize = new Size(4, 4);
				set.ImageStrip = strip;
				Image[] images = { set.NormalImage, set.HotImage, set.PressedImage, set.InactiveImage, set.DisabledImage };
				for (int i = 0; i < 5; i++)
					Assert.True(images[i].Size == new Size(4, 4) && ((Bitmap)images[i]).GetPixel(2, 2).ToArgb() == colors[i].ToArgb());
				set.Dispose();
			}
		}

		// An element that paints its background through its style (no renderer).
		class StyledElement : NUIElement
		{
			/// <summary>
			/// When set, every attribute change is refused before the base class sees it.
			/// </summary>
			public bool Veto;
			public override bool OnAttributePropertyChanging(string attributeFullName, string propertyName, object newValue)
			{
				return !Veto && base.OnAttributePropertyChanging(attributeFullName, propertyName, newValue);
			}
			protected override INUIRenderer CacheCurrentRenderer()
			{
				// Returning no renderer leaves the element's style to paint the background.
				return null;
			}
		}

		class History : NElementHistoryService
		{
			public INElement Element;
			public History() : base("History", true) { }
			public override INElement GetElementFromUniqueId(Guid uid)
			{
				// Resolves only the one element this history was given; any other id gives null.
				return Element != null && Element.UniqueId == uid ? Element : null;
			}
		}

		class Provider : INReferenceProvider
		{
			public object Service;
			public object ProvideReference(Type type)
			{
				// Hands out the service for any type it is an instance of, so the history service
				// can be found through it.
				return type.IsInstanceOfType(Service) ? Service : null;
			}
		}

		static IN2DShape Shape(PredefinedShapes.Shapes key)
		{
			// The enum value is passed as the int key that GetShape takes.
			return PredefinedShapes.GetShape((int)key);
		}

		static Bitmap PaintShape(IN2DShape shape, NFillStyle fill, NStrokeStyle stroke)
		{
			return Draw(20, 20, g =>
			{
				l11lIlIIll device = NGdiCache.Device;
				// The device from NGdiCache is attached to this bitmap's Graphics, given the
				// styles, used to paint the shape over the full 20x20, then cleared and detached
				// before the Graphics is disposed.
				device.Attach(g);
				device.FillStyle = fill;
				device.StrokeStyle = stroke;
				shape.Paint(device, new NRectangleF(0, 0, 20, 20));
				device.FillStyle = null;
				device.StrokeStyle = null;
				device.Detach();
			});
		}

		[Fact]
		public void PredefinedAndUIShapesPaintTheirOutlines()
		{
			Assert.IsType<NUIRectangleShape>(Shape(PredefinedShapes.Shapes.Rectangle));
			Assert.IsType<NEllipseShape>(Shape(PredefinedShapes.Shapes.Ellipse));
			Assert.IsType<NRoundedRectShape>(Shape(PredefinedShapes.Shapes.RoundedRect));
			Assert.IsType<NTwoPixelRoundedRect>(Shape(PredefinedShapes.Shapes.TwoPixelRoundedRect));
			Assert.IsType<NOnePixelRoundedRect>(Shape(PredefinedShapes.Shapes.OnePixelRoundedRect));
			// The ring segment key gives no shape.
			Assert.Null(Shape(PredefinedShapes.Shapes.RingSegment));

			NStrokeStyle red = new NStrokeStyle(1, Red);
			NColorFillStyle blue = new NColorFillStyle(Blue);
			using (Bitmap b = PaintShape(new NRoundedRectShape(), null, red))
				Assert.True(Is(b, 10, 0, Red) && Is(b, 19, 10, Red) && Is(b, 10, 19, Red) && Is(b, 0, 0, Color.White) && Is(b, 10, 10, Color.White));
			using (Bitmap b = PaintShape(new NOnePixelRoundedRect(), blue, null))
				Assert.True(Is(b, 0, 0, Color.White) && Is(b, 19, 19, Color.White) && Is(b, 1, 0, Blue) && Is(b, 0, 1, Blue) && Is(b, 10, 10, Blue) && Is(b, 19, 18, Blue));
			using (Bitmap b = PaintShape(new NTwoPixelRoundedRect(), blue, red))
				Assert.True(Is(b, 0, 0, Color.White) && Is(b, 10, 0, Red) && Is(b, 19, 10, Red) && Is(b, 10, 10, Blue) && Is(b, 19, 19, Color.White));
			using (Bitmap b = PaintShape(new NUIRectangleShape(), blue, red))
				Assert.True(Is(b, 0, 0, Red) && Is(b, 19, 10, Red) && Is(b, 10, 19, Red) && Is(b, 10, 10, Blue));

			// only the chosen edges are stroked; the fill covers the rest
			NUIRectangleShape edges = new NUIRectangleShape();
			// Only the left and top edges are stroked; on the right and bottom the fill shows
			// through.
			edges.m_Edges = Edges.Left | Edges.Top;
			using (Bitmap b = PaintShape(edges, blue, red))
				Assert.True(Is(b, 0, 10, Red) && Is(b, 10, 0, Red) && Is(b, 19, 10, Blue) && Is(b, 10, 19, Blue));
		}

		[Fact]
		public void StyleFillsAndStrokesTheBackgroundAndRecordsItsChangesAsAnAttribute()
		{
			History history = new History();
			StyledElement element = new StyledElement();
			history.Element = element;
			// Through the provider the element finds the history, which records its attribute
			// changes for undo.
			element.UpdateReferences(new Provider { Service = history });
			element.Bounds = new Rectangle(5, 5, 20, 20);

			NUIStyle style = new NUIStyle();
			style.Shape = new NRoundedRectShape();
			element.Style = style;
			// The style is kept as the element's "Style" attribute, and its property changes are
			// reported through it.
			Assert.Same(style, element.GetAttributeByName("Style"));
			style.FillStyle = new NColorFillStyle(Red);
			style.FillStyle = new NColorFillStyle(Blue);
			style.StrokeStyle = new NStrokeStyle(1, Red);
			using (Bitmap b = element.GetBitmap())
				Assert.True(Is(b, 10, 10, Blue) && Is(b, 10, 0, Red) && Is(b, 0, 10, Red) && b.GetPixel(0, 0).A == 0);

			// each change is recorded in the element's history and undone through the attribute
			Assert.True(history.Undo());
			Assert.Null(style.StrokeStyle);
			Assert.True(history.Undo());
			Assert.Equal(Red, ((NColorFillStyle)style.FillStyle).Color);

			// the observer may veto a change
			element.Veto = true;
			// With Veto set the change is refused, so the fill keeps its value.
			style.FillStyle = null;
			Assert.NotNull(style.FillStyle);
		}

		[Fact]
		public void Office2003HelperGivesTheStylesOfItsColourScheme()
		{
			// the helper is internal to the theme
			Type type = typeof(NThemeStyleHelper).Assembly.GetType("Nevron.UI.Themes.Office2003.NOffice2003StyleHelper");
			// It is built through its non-public constructor with one int argument, 1.
			NThemeStyleHelper helper = (NThemeStyleHelper)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { 1 }, null);
			NColorTable table = new NColorTable();
			helper.FillColorTable(table);
			NUIStyle blue = helper.GetUIStyle((int)ToolItemButtonState.Normal);
			// The normal state's border and gradient start come from the colour table the helper
			// filled.
			Assert.Equal(table["Border"], blue.StrokeStyle.Color);
			Assert.Equal(table["Light"], ((NGradientFillStyle)blue.FillStyle).BeginColor);

			// Switching the private scheme field to Olive must change the gradient the helper
			// returns.
			type.GetField("m_eColorScheme", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(helper, ColorScheme.Olive);
			NUIStyle olive = helper.GetUIStyle((int)ToolItemButtonState.Normal);
			Assert.NotEqual(((NGradientFillStyle)blue.FillStyle).BeginColor, ((NGradientFillStyle)olive.FillStyle).BeginColor);
			NUIStyle hot = helper.GetUIStyle((int)ToolItemButtonState.Hot);
			// The hot state's gradient starts at this fixed colour, whatever the scheme.
			Assert.Equal(Color.FromArgb(255, 244, 204), ((NGradientFillStyle)hot.FillStyle).BeginColor);
		}

		[Fact]
		public void ResourceHelperLoadsEmbeddedImagesIconsAndText()
		{
			// The namespace prefix of the embedded test resources.
			const string path = "Nevron.UI.Tests.Resources";
			// The 12x4 strip is cut into 4x4 images, with magenta made transparent, giving 3.
			ImageList list = NResourceHelper.ImageListFromBitmap(typeof(RenderTests), new Size(4, 4), Color.FromArgb(255, 0, 255), "strip.bmp", path);
			Assert.Equal(3, list.Images.Count);
			Bitmap green = (Bitmap)list.Images[1];
			Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), green.GetPixel(2, 2).ToArgb());
			Assert.NotEqual(Color.FromArgb(255, 0, 255).ToArgb(), green.GetPixel(1, 1).ToArgb()); // made transparent

			// A full resource name with an empty namespace loads the same strip.
			using (Bitmap strip = NResourceHelper.BitmapFromResource(typeof(RenderTests), path + ".strip.bmp", ""))
				Assert.Equal(new Size(12, 4), strip.Size);
			using (Icon icon = NResourceHelper.IconFromResource(typeof(RenderTests), "blue.ico", path))
				Assert.Equal(new Size(16, 16), icon.Size);
			Assert.Equal("first line\nsecond line", NResourceHelper.ReadTextResource(typeof(RenderTests).Assembly, "note.txt", path));
			// A missing resource gives null and does not throw.
			Assert.Null(NResourceHelper.BitmapFromResource(typeof(RenderTests), "missing.bmp", path));
		}

		/// <summary>
		/// Only the members marked NFlagsEnumFlag get a check box; None and the combined Both do
		/// not.
		/// </summary>
		[Flags]
		public enum Sides
		{
			None = 0,
			[NFlagsEnumFlag] Left = 1,
			[NFlagsEnumFlag] Top = 2,
			[NFlagsEnumFlag] Right = 4,
			Both = Left | Right
		}

		public class SidesHolder
		{
			/// <summary>
			/// Attaches the flags editor to this property, so TypeDescriptor returns it as the
			/// property's UITypeEditor.
			/// </summary>
			[Editor(typeof(NFlagsEnumTypeEditor), typeof(UITypeEditor))]
			public Sides Sides { get; set; }
		}

		class EditorContext : ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
		{
			public PropertyDescriptor Property;
			public string[] Shown;
			public bool[] Checked;
			public IContainer Container { get { return null; } }
			public object Instance { get { return null; } }
			public PropertyDescriptor PropertyDescriptor { get { return Property; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			/// <summary>
			/// Returns itself for every service, so the editor finds its IWindowsFormsEditorService
			/// here.
			/// </summary>
			public object GetService(Type serviceType) { return this; }
			public void CloseDropDown() { }
			public DialogResult ShowDialog(Form dialog) { return DialogResult.OK; }
			public void DropDownControl(Control control)
			{
				// The control handed to the dropdown is the editor, and its first child is the
				// check box list.
				CheckedListBox list = (CheckedListBox)((NFlagsEnumUIEditor)control).Controls[0];
				Shown = new string[list.Items.Count];
				Checked = new bool[list.Items.Count];
				for (int i = 0; i < Shown.Length; i++)
				{
					Shown[i] = (string)list.Items[i];
					Checked[i] = list.GetItemChecked(i);
				}
				// the user unticks Left and ticks Top
				list.SetItemChecked(0, false);
				list.SetItemChecked(1, true);
			}
		}

		[Fact]
		public void FlagsEditorShowsOneCheckBoxPerFlagAndWritesTheCombinedValue()
		{
			SidesHolder holder = new SidesHolder();
			holder.Sides = Sides.Both;
			PropertyDescriptor pd = TypeDescriptor.GetProperties(holder)["Sides"];
			UITypeEditor editor = (UITypeEditor)pd.GetEditor(typeof(UITypeEditor));
			Assert.IsType<NFlagsEnumTypeEditor>(editor);
			EditorContext context = new EditorContext { Property = pd };
			Assert.Equal(UITypeEditorEditStyle.DropDown, editor.GetEditStyle(context));

			object value = editor.EditValue(context, context, holder.Sides);
			// The list shows the three flagged members in declaration order.
			Assert.Equal(new string[] { "Left", "Top", "Right" }, context.Shown);
			// Both is Left | Right, so exactly those two are ticked.
			Assert.Equal(new bool[] { true, false, true }, context.Checked);
			// After Left is unticked and Top ticked, the editor writes back Top | Right.
			Assert.Equal(Sides.Top | Sides.Right, value);
		}

		class Ticks : INTimerCallBack
		{
			public int Count;
			public int Code;
			public void OnTimerTick(object sender, EventArgs e)
			{
				Count++;
				// Records the code of the NTimer that ticked, so the test can tell which timer
				// fired.
				Code = ((NTimer)sender).Code;
			}
		}

		[Fact]
		public void TimerManagerTicksTheCallbackWithItsCodeUntilStopped()
		{
			Ticks ticks = new Ticks();
			NTimerManager manager = NTimerManager.Instance;
			// A 10 ms timer with code 7 and the reason "repeat".
			manager.StartTimer(ticks, 10, 7, "repeat");
			manager.StartTimer(ticks, 10, 7, "repeat"); // the same code and reason: ignored
			Assert.True(manager.HasStartedTimer(ticks));
			DateTime end = DateTime.Now.AddSeconds(5);
			// Messages are pumped until three ticks arrive, giving up after 5 seconds.
			while (ticks.Count < 3 && DateTime.Now < end)
				Application.DoEvents();
			Assert.True(ticks.Count >= 3);
			Assert.Equal(7, ticks.Code);

			// Stopping by the same code and reason removes the only started timer.
			manager.StopTimer(ticks, 7, "repeat");
			Assert.False(manager.HasStartedTimer(ticks));
			int count = ticks.Count;
			end = DateTime.Now.AddMilliseconds(100);
			while (DateTime.Now < end)
				Application.DoEvents();
			// No tick arrives in the 100 ms after the stop.
			Assert.Equal(count, ticks.Count);

			manager.StartTimer(ticks, 1000, 1, "a");
			manager.StartTimer(ticks, 1000, 2, "b");
			// StopAll removes both timers, whatever their codes and reasons.
			manager.StopAll(ticks);
			Assert.False(manager.HasStartedTimer(ticks));
		}

		class Fields
		{
			public int Number;
			/// <summary>
			/// NonSerialized and NNonCloneableField fields are left as they are by CopyFields;
			/// NCloneableField marks what CopyCloneableFields copies.
			/// </summary>
			[NonSerialized] public int Skipped;
			[NNonCloneableField] public string Kept;
			[NCloneableField] public string Cloneable;
			public EventHandler Handler;
		}

		[Fact]
		public void SystemCopiesFieldsAndTellsWhetherAnObjectNeedsSerializingAndPropertyMasterKeepsValues()
		{
			Fields from = new Fields { Number = 3, Skipped = 4, Kept = "a", Cloneable = "c", Handler = delegate { } };
			Fields to = new Fields { Kept = "b" };
			// CopyFields copies Number and Cloneable. It skips Skipped and Kept, and leaves
			// Handler null in the target.
			Assert.True(NUISystem.CopyFields(from, to));
			Assert.True(to.Number == 3 && to.Skipped == 0 && to.Kept == "b" && to.Cloneable == "c" && to.Handler == null);
			Fields cloned = new Fields();
			NUISystem.CopyCloneableFields(from, cloned);
			// CopyCloneableFields copies only the NCloneableField field, so Number stays 0.
			Assert.True(cloned.Cloneable == "c" && cloned.Number == 0);

			NPadding padding = new NPadding();
			// A padding at its defaults needs no serializing; one changed side is enough to need
			// it.
			Assert.False(NUISystem.ShouldSerializeObject(padding));
			padding.Left = 2;
			Assert.True(NUISystem.ShouldSerializeObject(padding));

			NPropertyMaster master = new NPropertyMaster();
			// Values are kept under int keys; a key never set gives null.
			master.SetProperty(5, "five");
			Assert.Equal("five", master.GetProperty(5));
			Assert.Null(master.GetProperty(6));
		}

		[Fact]
		public void AnimationAcceptsOnlyTasksAndATaskFindsItsAnimation()
		{
			NAnimation animation = new NAnimation();
			NColorAnimationTask task = new NColorAnimationTask();
			// A task knows no animation until it is added as a child.
			Assert.Null(task.Animation);
			animation.AddChild(task);
			Assert.Same(animation, task.Animation);
			// Only tasks may be children: adding another animation throws.
			Assert.Throws<InvalidOperationException>(() => animation.AddChild(new NAnimation()));
		}
	}
}
