using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// A triangle with its base on the top side and its apex at the bottom middle.
	/// </summary>
	[Serializable]
	public class NInvertedTriangleShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			AddPolygon(path, rect, 0, 0, 1, 0, 0.5f, 1);
		}
	}
}
