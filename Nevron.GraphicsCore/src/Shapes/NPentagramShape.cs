using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// A five-pointed star, point up, fitted to the rectangle.
	/// </summary>
	[Serializable]
	public class NPentagramShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			// Outer points at radius 0.5 and inner ones at 0.19 of the rectangle, every 36 degrees
			// from the top.
			PointF[] points = new PointF[10];
			for (int i = 0; i < 10; i++)
			{
				double angle = Math.PI * (i / 5.0 - 0.5);
				float radius = i % 2 == 0 ? 0.5f : 0.19f;
				points[i] = At(rect, 0.5f + radius * (float)Math.Cos(angle), 0.5f + radius * (float)Math.Sin(angle));
			}
			path.AddPolygon(points);
		}
	}
}
