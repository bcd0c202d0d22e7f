/*
 * Holds smoothing, text rendering and interpolation modes, each starting at its Graphics default.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Nevron.UI
{
	/// <summary>
	/// Quality settings applied to a Graphics before an element paints.
	/// </summary>
	[Serializable]
	public class NGraphicsOptions
	{
		public SmoothingMode SmoothingMode = SmoothingMode.Default;
		public TextRenderingHint TextRenderingHint = TextRenderingHint.SystemDefault;
		public InterpolationMode InterpolationMode = InterpolationMode.Default;

		public NGraphicsOptions()
		{
		}

		/// <summary>
		/// Overwrites all three settings of g; a caller that needs the old ones back must save them
		/// first.
		/// </summary>
		public void Apply(Graphics g)
		{
			g.SmoothingMode = SmoothingMode;
			g.TextRenderingHint = TextRenderingHint;
			g.InterpolationMode = InterpolationMode;
		}
	}
}
