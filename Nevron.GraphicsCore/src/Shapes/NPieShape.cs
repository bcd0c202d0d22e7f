using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// The ellipse of the rectangle with its upper-right quarter cut out.
	/// </summary>
	[Serializable]
	public class NPieShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			path.AddPie(rect.X, rect.Y, rect.Width, rect.Height, 0, 270);
		}
	}
}
