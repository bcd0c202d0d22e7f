using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// An upright cross whose arms are a third of the rectangle thick.
	/// </summary>
	[Serializable]
	public class NCrossShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			float a = 1 / 3f, b = 2 / 3f;
			AddPolygon(path, rect, a, 0, b, 0, b, a, 1, a, 1, b, b, b, b, 1, a, 1, a, b, 0, b, 0, a, a, a);
		}
	}
}
