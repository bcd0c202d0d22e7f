using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// The rhombus through the midpoints of the rectangle's sides.
	/// </summary>
	[Serializable]
	public class NDiamondShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			AddPolygon(path, rect, 0.5f, 0, 1, 0.5f, 0.5f, 1, 0, 0.5f);
		}
	}
}
