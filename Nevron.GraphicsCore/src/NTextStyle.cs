/*
 * Text appearance made of font, fill, shadow and string format styles. Each new instance gets its
 * own defaults: a 9-point font, a solid black fill, and default shadow and format objects.
 */
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public class NTextStyle
	{
		public NTextStyle()
		{
			FontStyle = new NFontStyle("Microsoft Sans Serif", 9);
			FillStyle = new NColorFillStyle(Color.Black);
			ShadowStyle = new NShadowStyle();
			StringFormatStyle = new NStringFormatStyle();
		}

		public NFontStyle FontStyle { get; set; }
		public NFillStyle FillStyle { get; set; }
		public NShadowStyle ShadowStyle { get; set; }
		public NStringFormatStyle StringFormatStyle { get; set; }
	}
}
