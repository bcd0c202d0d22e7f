using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// A 2D shape: it builds its outline for the rectangle it is painted in and paints it through the
	/// device (fill and stroke of the device). The base shape has no outline.
	/// </summary>
	[Serializable]
	public abstract class N2DShape : IN2DShape
	{
		protected N2DShape()
		{
		}

		public virtual void Paint(l11lIlIIll device, NRectangleF rect)
		{
			GraphicsPath path = device.ReusableGraphicsPath;
			path.Reset();
			AddToPath(path, rect);
			if (path.PointCount > 0)
			{
				device.Painter.PaintPath(path);
			}
		}

		/// <summary>
		/// Adds the shape's outline, fitted to rect, to the path.
		/// </summary>
		public virtual void AddToPath(GraphicsPath path, NRectangleF rect)
		{
		}

		/// <summary>
		/// The point at the fractions (fx, fy) of the rectangle's width and height.
		/// </summary>
		protected static PointF At(NRectangleF r, float fx, float fy)
		{
			return new PointF(r.X + r.Width * fx, r.Y + r.Height * fy);
		}

		protected static void AddPolygon(GraphicsPath path, NRectangleF r, params float[] fractions)
		{
			PointF[] points = new PointF[fractions.Length / 2];
			for (int i = 0; i < points.Length; i++)
			{
				points[i] = At(r, fractions[2 * i], fractions[2 * i + 1]);
			}
			path.AddPolygon(points);
		}
	}
}
