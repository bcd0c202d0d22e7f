/*
 * Checks the graphics core's unit conversion, rectangle arithmetic, shape outlines and fills.
 * Numbers are compared with a small tolerance. Painting goes into a white 32-bit bitmap whose
 * pixels are read back with a per-channel tolerance that absorbs antialiasing and gradient
 * rounding.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Nevron.GraphicsCore;
using Nevron.GraphicsCore.Shapes;
using Xunit;

namespace Nevron.GraphicsCore.Tests
{
	public class GraphicsCoreTests
	{
		static void Near(float expected, float actual)
		{
			// A tolerance of 0.01 absorbs float rounding in the conversions.
			Assert.True(Math.Abs(expected - actual) < 0.01f, "expected " + expected + ", got " + actual);
		}

		static void NearColor(Color expected, Color actual)
		{
			// Each of R, G and B may differ by up to 11; alpha is not compared.
			Assert.True(Math.Abs(expected.R - actual.R) < 12 && Math.Abs(expected.G - actual.G) < 12 && Math.Abs(expected.B - actual.B) < 12, "expected " + expected + ", got " + actual);
		}

		static Bitmap Paint(int w, int h, Action<Graphics> paint)
		{
			Bitmap bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				paint(g);
			}
			return bmp;
		}

		[Fact]
		public void UnitsConvertAtTheResolution()
		{
			// The converter is built with a horizontal resolution of 96 and a vertical one of 192,
			// so 96 pixels make an inch on X and 192 on Y.
			NMeasurementUnitConverter c = new NMeasurementUnitConverter(96, 192);
			Near(1, c.ConvertX(NGraphicsUnit.Pixel, NGraphicsUnit.Inch, 96));
			Near(1, c.ConvertY(NGraphicsUnit.Pixel, NGraphicsUnit.Inch, 192));
			Near(25.4f, c.ConvertX(NGraphicsUnit.Inch, NGraphicsUnit.Millimeter, 1));
			Near(72, c.ConvertX(NGraphicsUnit.Millimeter, NGraphicsUnit.Point, 25.4f));
			Near(96, c.ConvertX(NGraphicsUnit.Point, NGraphicsUnit.Pixel, 72));

			// Traced: X is 96 px / 96 = 1 inch = 72 points; Y is 96 px / 192 = 0.5 inch = 36
			// points.
			NPointF p = c.ConvertPoint(NGraphicsUnit.Pixel, NGraphicsUnit.Point, new NPointF(96, 96));
			Near(72, p.X);
			Near(36, p.Y);

			// A relative unit has no parent here: the value passes unchanged.
			Near(50, c.ConvertX(NRelativeUnit.ParentPercentage, NGraphicsUnit.Inch, 50));

			NLengthConverter lc = new NLengthConverter(96);
			Near(96, lc.ConvertNLengthToPixels(new NLength(1, NGraphicsUnit.Inch)));
		}

		[Fact]
		public void RectangleUnionAndCenter()
		{
			NRectangleF a = new NRectangleF(0, 0, 10, 10);
			NRectangleF b = new NRectangleF(20, -5, 10, 10);
			// a spans x 0..10 and y 0..10, while b spans x 20..30 and y -5..5. The union therefore
			// runs from (0,-5) to (30,10): width 30, height 15, centre (15, 2.5).
			NRectangleF u = NRectangleF.Union(a, b);
			Assert.Equal(new NRectangleF(0, -5, 30, 15), u);
			Assert.Equal(new NPointF(15, 2.5f), u.Center);
		}

		[Fact]
		public void ShapeOutlineFitsTheRectangle()
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				// The diamond's vertices are the midpoints of the rectangle's sides: top (30,20),
				// right (50,50), bottom (30,80) and left (10,50).
				new NDiamondShape().AddToPath(path, new NRectangleF(10, 20, 40, 60));
				// (GDI+ may repeat the first point to close the figure.)
				Assert.Equal(new PointF[] { new PointF(30, 20), new PointF(50, 50), new PointF(30, 80), new PointF(10, 50) }, path.PathPoints.Take(4));
			}

			// Painted through the device: the fill covers the inside of the outline only.
			l1lI11lI11 device = (l1lI11lI11)new NAbstractGdiRenderSurface().Device;
			device.FillStyle = new NColorFillStyle(Color.Red);
			using (Bitmap bmp = Paint(40, 40, g =>
			{
				device.Attach(g);
				new NEllipseShape().Paint(device, new NRectangleF(0, 0, 40, 40));
				device.Detach();
			}))
			{
				// In the 40x40 ellipse, (20,20) is the centre and (2,2) lies in the corner outside
				// the curve, so they must read red and white.
				NearColor(Color.Red, bmp.GetPixel(20, 20));
				NearColor(Color.White, bmp.GetPixel(2, 2));
			}
		}

		[Fact]
		public void GradientFillPaintsItsColoursAtItsEnds()
		{
			NGradientFillStyle fill = new NGradientFillStyle(GradientStyle.Horizontal, GradientVariant.Variant1, Color.Red, Color.Blue);
			using (Bitmap bmp = Paint(100, 10, g => fill.Fill(g, new RectangleF(0, 0, 100, 10))))
			{
				NearColor(Color.Red, bmp.GetPixel(0, 5));
				NearColor(Color.Blue, bmp.GetPixel(99, 5));
			}

			// Variant4 runs end-begin-end, here top to bottom.
			fill = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant4, Color.Red, Color.Blue);
			using (Bitmap bmp = Paint(10, 100, g => fill.Fill(g, new RectangleF(0, 0, 10, 100))))
			{
				NearColor(Color.Blue, bmp.GetPixel(5, 0));
				NearColor(Color.Red, bmp.GetPixel(5, 50));
				NearColor(Color.Blue, bmp.GetPixel(5, 99));
			}
		}
	}
}
