using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// Two crossed triangles, one pointing up and one down (a six-point star).
	/// </summary>
	[Serializable]
	public class NIntersectedTriangleShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			// Winding fill keeps the overlap of the two (like-turning) triangles filled.
			path.FillMode = FillMode.Winding;
			AddPolygon(path, rect, 0.5f, 0, 1, 0.75f, 0, 0.75f);
			AddPolygon(path, rect, 0, 0.25f, 1, 0.25f, 0.5f, 1);
		}
	}
}
