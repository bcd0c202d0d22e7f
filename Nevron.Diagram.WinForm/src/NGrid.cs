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
		public NGrid(NDrawingView view)
		{
			m_View = view;
			m_CellSize = new NSizeF(20, 20);
		}
		public NPointF Origin
		{
			get { return m_Origin; }
			set { m_Origin = value; m_View.Invalidate(); }
		}
		public NSizeF CellSize
		{
			get { return m_CellSize; }
			set { m_CellSize = value; m_View.Invalidate(); }
		}
		/// <summary>
		/// The cell size the grid is drawn and sized to: CellSize, doubled until a cell is at
		/// least MinCellSize wide and high, so that a dense grid is drawn with larger cells.
		/// </summary>
		public NSizeF GetUsedCellSize()
		{
			float w = m_CellSize.Width, h = m_CellSize.Height;
			while(w > 0 && w < MinCellSize)
				w *= 2;
			while(h > 0 && h < MinCellSize)
				h *= 2;
			return new NSizeF(w, h);
		}
		internal void Paint(Graphics g, RectangleF area)
		{
			NSizeF cell = GetUsedCellSize();
			if(cell.Width <= 0 || cell.Height <= 0)
				return;
			using(Pen pen = new Pen(Color.Gainsboro))
			{
				for(float x = m_Origin.X + (float)Math.Floor((area.Left - m_Origin.X) / cell.Width) * cell.Width; x <= area.Right; x += cell.Width)
					g.DrawLine(pen, x, area.Top, x, area.Bottom);
				for(float y = m_Origin.Y + (float)Math.Floor((area.Top - m_Origin.Y) / cell.Height) * cell.Height; y <= area.Bottom; y += cell.Height)
					g.DrawLine(pen, area.Left, y, area.Right, y);
			}
		}

		public const float MinCellSize = 4;
		internal NDrawingView m_View;
		internal NPointF m_Origin;
		internal NSizeF m_CellSize;
	}
}
