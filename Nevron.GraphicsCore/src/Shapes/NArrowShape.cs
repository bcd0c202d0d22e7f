using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// An arrow pointing right: a shaft a third of the height high, the head the right 40 percent.
	/// </summary>
	[Serializable]
	public class NArrowShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			AddPolygon(path, rect, 0, 1 / 3f, 0.6f, 1 / 3f, 0.6f, 0, 1, 0.5f, 0.6f, 1, 0.6f, 2 / 3f, 0, 2 / 3f);
		}
	}
}
