using System;
using System.Drawing;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
	/// <summary>
	/// The grid of a drawing view: lines every cell from the origin, in scene units.
	/// </summary>
	public class NGrid
	{
		public NGrid()
		{
			m_CellSize = new NSizeF(20, 20);
		}
		public NPointF Origin
		{
			get { return m_Origin; }
		}
		/// <summary>
		/// The cell size the grid is drawn and sized to.
		/// </summary>
		public NSizeF GetUsedCellSize()
		{
			return m_CellSize;
		}
		internal void Paint(Graphics g, RectangleF area)
		{
			NSizeF cell = GetUsedCellSize();
			using(Pen pen = new Pen(Color.Gainsboro))
			{
				for(float x = m_Origin.X + (float)Math.Floor((area.Left - m_Origin.X) / cell.Width) * cell.Width; x <= area.Right; x += cell.Width)
					g.DrawLine(pen, x, area.Top, x, area.Bottom);
				for(float y = m_Origin.Y + (float)Math.Floor((area.Top - m_Origin.Y) / cell.Height) * cell.Height; y <= area.Bottom; y += cell.Height)
					g.DrawLine(pen, area.Left, y, area.Right, y);
			}
		}

		internal NPointF m_Origin;
		internal NSizeF m_CellSize;
	}
}
