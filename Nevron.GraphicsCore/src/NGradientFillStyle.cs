using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public class NGradientFillStyle : NFillStyle
	{
		public NGradientFillStyle(GradientStyle style, GradientVariant variant, Color beginColor, Color endColor)
		{
			GradientStyle = style;
			GradientVariant = variant;
			BeginColor = beginColor;
			EndColor = endColor;
		}

		public GradientStyle GradientStyle { get; set; }
		public GradientVariant GradientVariant { get; set; }
		public Color BeginColor { get; set; }
		public Color EndColor { get; set; }

		public override Brush CreateBrush(RectangleF bounds)
		{
			if (bounds.Width <= 0 || bounds.Height <= 0)
				return new SolidBrush(BeginColor);

			bool turned = GradientVariant == GradientVariant.Variant4;
			Color c1 = turned ? EndColor : BeginColor;
			Color c2 = turned ? BeginColor : EndColor;

			// The gradient runs between two points on the rectangle's edges (a point-built brush
			// hits both colours exactly on GDI+ and libgdiplus alike).
			float midX = bounds.X + bounds.Width / 2, midY = bounds.Y + bounds.Height / 2;
			PointF p1 = new PointF(bounds.Left, midY), p2 = new PointF(bounds.Right, midY);
			switch (GradientStyle)
			{
				case GradientStyle.Vertical: p1 = new PointF(midX, bounds.Top); p2 = new PointF(midX, bounds.Bottom); break;
				case GradientStyle.DiagonalUp: p1 = new PointF(bounds.Left, bounds.Bottom); p2 = new PointF(bounds.Right, bounds.Top); break;
			}

			LinearGradientBrush brush = new LinearGradientBrush(p1, p2, c1, c2);
			// Flipped tiling keeps GDI+ from wrapping the first colour onto the far edge.
			brush.WrapMode = WrapMode.TileFlipXY;
			if (turned)
				brush.SetBlendTriangularShape(0.5f);
			return brush;
		}
	}
}
