using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// The rectangle with its corners rounded, the radius a fifth of the shorter side.
	/// </summary>
	[Serializable]
	public class NSmoothEdgeRectShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			float d = Math.Max(2 * Math.Min(rect.Width, rect.Height) / 5, 0.001f);
			float x1 = rect.Right - d, y1 = rect.Bottom - d;
			path.AddArc(rect.X, rect.Y, d, d, 180, 90);
			path.AddArc(x1, rect.Y, d, d, 270, 90);
			path.AddArc(x1, y1, d, d, 0, 90);
			path.AddArc(rect.X, y1, d, d, 90, 90);
			path.CloseFigure();
		}
	}
}
