/*
 * A stroke colour and NLength width, one black pixel by default. CreatePen takes its width from
 * the argument, not from Width, and returns a new Pen the caller disposes.
 */
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public class NStrokeStyle
	{
		public NStrokeStyle() : this(1, Color.Black)
		{
		}

		public NStrokeStyle(float widthInPixels, Color color)
		{
			Width = new NLength(widthInPixels);
			Color = color;
		}

		public NLength Width { get; set; }
		public Color Color { get; set; }

		public Pen CreatePen(float widthInPixels)
		{
			return new Pen(Color, widthInPixels);
		}
	}
}
