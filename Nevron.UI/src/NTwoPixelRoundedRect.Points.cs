using System;
using Nevron.GraphicsCore;

namespace Nevron.UI
{
	public partial class NTwoPixelRoundedRect
	{
		/// <summary>
		/// Fills the eight corner points of rect with each corner cut by two pixels; the far edges
		/// move in by inset (1 when a border is stroked, so it stays inside rect).
		/// </summary>
		void UpdatePoints(NRectangleF rect, int inset)
		{
			float left = rect.X;
			float top = rect.Y;
			float right = rect.X + rect.Width - inset;
			float bottom = rect.Y + rect.Height - inset;

			m_vPoints[0] = new NPointF(left + 2, top);
			m_vPoints[1] = new NPointF(right - 2, top);
			m_vPoints[2] = new NPointF(right, top + 2);
			m_vPoints[3] = new NPointF(right, bottom - 2);
			m_vPoints[4] = new NPointF(right - 2, bottom);
			m_vPoints[5] = new NPointF(left + 2, bottom);
			m_vPoints[6] = new NPointF(left, bottom - 2);
			m_vPoints[7] = new NPointF(left, top + 2);
		}
	}
}
