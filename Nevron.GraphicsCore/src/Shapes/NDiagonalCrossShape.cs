using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// A cross along the rectangle's diagonals, each arm a fifth of the side wide where it meets the corner.
	/// </summary>
	[Serializable]
	public class NDiagonalCrossShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			float t = 0.2f, h = 0.5f;
			AddPolygon(path, rect, 0, 0, t, 0, h, h - t, 1 - t, 0, 1, 0, 1, t, h + t, h, 1, 1 - t, 1, 1, 1 - t, 1, h, h + t, t, 1, 0, 1, 0, 1 - t, h - t, h, 0, t);
		}
	}
}
