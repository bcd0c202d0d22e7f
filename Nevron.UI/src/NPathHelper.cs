using System;
using System.Collections;
using System.Drawing;

namespace Nevron.UI
{
	/// <summary>
	/// Shape helpers derived from bitmaps.
	/// </summary>
	public sealed class NPathHelper
	{
		private NPathHelper() { }

		/// <summary>
		/// The transparent pixels of the bitmap as one-pixel-high runs: pixels of the given colour, or
		/// with zero alpha when the colour is empty.
		/// </summary>
		public static Rectangle[] GetBitmapTransparentPixels(Bitmap bitmap, Color transparent)
		{
			ArrayList runs = new ArrayList();
			int argb = transparent.ToArgb();
			for (int y = 0; y < bitmap.Height; y++)
			{
				int start = -1;
				for (int x = 0; x <= bitmap.Width; x++)
				{
					bool clear = false;
					if (x < bitmap.Width)
					{
						Color c = bitmap.GetPixel(x, y);
						clear = transparent.IsEmpty ? c.A == 0 : c.ToArgb() == argb;
					}
					if (clear && start < 0)
						start = x;
					else if (!clear && start >= 0)
					{
						runs.Add(new Rectangle(start, y, x - start, 1));
						start = -1;
					}
				}
			}
			return (Rectangle[])runs.ToArray(typeof(Rectangle));
		}
	}
}
