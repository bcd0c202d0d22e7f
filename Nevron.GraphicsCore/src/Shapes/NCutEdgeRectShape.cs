using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// The rectangle with its four corners cut off by a fifth of the shorter side.
	/// </summary>
	[Serializable]
	public class NCutEdgeRectShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			float c = Math.Min(rect.Width, rect.Height) / 5;
			float fx = c / rect.Width, fy = c / rect.Height;
			AddPolygon(path, rect, fx, 0, 1 - fx, 0, 1, fy, 1, 1 - fy, 1 - fx, 1, fx, 1, 0, 1 - fy, 0, fy);
		}
	}
}
