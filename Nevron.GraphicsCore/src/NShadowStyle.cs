using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// A shadow cast at Offset (pixels) in Color; Type None casts none.
	/// </summary>
	[Serializable]
	public class NShadowStyle
	{
		public NShadowStyle()
		{
			Color = Color.FromArgb(128, Color.Black);
			Offset = new NPointF(2, 2);
		}

		public ShadowType Type { get; set; }
		public Color Color { get; set; }
		public NPointF Offset { get; set; }
	}
}
