using System;
using System.Drawing;

namespace Nevron.UI
{
	/// <summary>
	/// Pixel effects on bitmaps (disabled, faded and grayed images).
	/// </summary>
	public sealed class NImageRenderer
	{
		private NImageRenderer() { }

		/// <summary>
		/// Turns each pixel to its luminance, lifted towards white by 1/intensity of the remaining
		/// range (intensity 0: plain gray). Alpha is kept.
		/// </summary>
		public static void ToGrayScale(Bitmap bitmap, byte intensity)
		{
			for (int y = 0; y < bitmap.Height; y++)
			{
				for (int x = 0; x < bitmap.Width; x++)
				{
					Color c = bitmap.GetPixel(x, y);
					int gray = (c.R * 299 + c.G * 587 + c.B * 114) / 1000;
					if (intensity > 0)
						gray += (255 - gray) / intensity;
					bitmap.SetPixel(x, y, Color.FromArgb(c.A, gray, gray, gray));
				}
			}
		}

		/// <summary>
		/// Multiplies each pixel's alpha by opacity (0..1).
		/// </summary>
		public static void ApplyAlpha(Bitmap bitmap, float opacity)
		{
			opacity = Math.Max(0f, Math.Min(1f, opacity));
			for (int y = 0; y < bitmap.Height; y++)
			{
				for (int x = 0; x < bitmap.Width; x++)
				{
					Color c = bitmap.GetPixel(x, y);
					bitmap.SetPixel(x, y, Color.FromArgb((int)(c.A * opacity), c.R, c.G, c.B));
				}
			}
		}
	}
}
