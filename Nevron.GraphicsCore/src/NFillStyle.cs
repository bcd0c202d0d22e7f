using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// How an area is filled: each fill style makes the GDI+ brush for the bounds it fills.
	/// </summary>
	[Serializable]
	public abstract class NFillStyle
	{
		public abstract Brush CreateBrush(RectangleF bounds);

		public void Fill(Graphics g, GraphicsPath path)
		{
			using (Brush brush = CreateBrush(path.GetBounds()))
			{
				g.FillPath(brush, path);
			}
		}

		public void Fill(Graphics g, RectangleF rect)
		{
			using (Brush brush = CreateBrush(rect))
			{
				g.FillRectangle(brush, rect);
			}
		}
	}
}
