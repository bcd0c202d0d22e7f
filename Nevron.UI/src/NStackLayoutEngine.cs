using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// Places the visible children one after another along the orientation, each at its preferred
	/// length (at least its minimum) and stretched across the layout rectangle.
	/// </summary>
	public class NStackLayoutEngine : INLayoutEngine
	{
		internal Orientation m_Orientation;

		public NStackLayoutEngine(Orientation orientation)
		{
			m_Orientation = orientation;
		}

		public void Layout(NUIElementContainer container, Rectangle bounds)
		{
			int pos = m_Orientation == Orientation.Horizontal ? bounds.Left : bounds.Top;
			foreach (object child in container.m_arrChildren)
			{
				NUIElement element = child as NUIElement;
				if (element == null || !element.Visible)
					continue;

				Size size = element.PrefferedSize;
				if (m_Orientation == Orientation.Horizontal)
				{
					element.Bounds = new Rectangle(pos, bounds.Top, size.Width, bounds.Height);
					pos += element.Bounds.Width;
				}
				else
				{
					element.Bounds = new Rectangle(bounds.Left, pos, bounds.Width, size.Height);
					pos += element.Bounds.Height;
				}
			}
		}
	}
}
