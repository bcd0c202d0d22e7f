using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// The ellipse inscribed in the rectangle.
	/// </summary>
	[Serializable]
	public class NEllipseShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			path.AddEllipse(rect.ToRectangleF());
		}
	}
}
