/*
 * Holds five border colors; the only drawing done here uses Flat as a one-pixel outline.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.UI
{
	public struct NStandardBorder
	{
		public Color Flat;
		public Color Light;
		public Color LightLight;
		public Color Dark;
		public Color DarkDark;

		public NStandardBorder(Color flat, Color light, Color lightLight, Color dark, Color darkDark)
		{
			this.Flat = flat;
			this.Light = light;
			this.LightLight = lightLight;
			this.Dark = dark;
			this.DarkDark = darkDark;
		}

		public void DrawFlatBorder(Graphics g, Rectangle r)
		{
			Pen pn = new Pen(this.Flat);

			// Shrinking by one keeps the outline inside r, since DrawRectangle covers Width + 1
			// pixels: a 10-wide r draws columns 0 through 9.
			r.Width -=1;
			r.Height -=1;

			g.DrawRectangle(pn, r);

			pn.Dispose();
		}
	}
}
