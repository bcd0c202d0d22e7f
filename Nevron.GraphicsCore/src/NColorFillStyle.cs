/*
 * A fill of a single Color. CreateBrush ignores the bounds and returns a new SolidBrush on each
 * call, which the caller must dispose.
 */
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public class NColorFillStyle : NFillStyle
	{
		public NColorFillStyle(Color color)
		{
			Color = color;
		}

		public Color Color { get; set; }

		public override Brush CreateBrush(RectangleF bounds)
		{
			return new SolidBrush(Color);
		}
	}
}
