using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Nevron.Utility;

namespace Nevron.UI
{
	#region NTextureRenderer

	public sealed class NTextureRenderer
	{
		#region Constructors
		private NTextureRenderer()
		{}
		#endregion

		#region Draw
		/// <summary>
		/// Fills r with the brush, its texture anchored at r's corner.
		/// </summary>
		public static void FillRect(Graphics g, Rectangle r, TextureBrush brush)
		{
			Matrix m = new Matrix();
			m.Translate(r.X, r.Y);
			brush.Transform = m;
			g.FillRectangle(brush, r);
			m.Dispose();
		}
		#endregion
	}

	#endregion
}
