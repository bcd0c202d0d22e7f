/*
 * Lays out items in cells that all have one given size, by overriding the cell extent queries of
 * NLayoutItemIterator.
 */
using Nevron.GraphicsCore;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// Places the items in cells of one size (the largest item size)
	//-----------------------------------------------------------------------------------------------------------
	public class NEqualSizeLayoutItemIterator : NLayoutItemIterator
	{
		public NEqualSizeLayoutItemIterator(NItemLayout layout, NLayoutItemCollection items, NSizeF size) : base(layout, items)
		{
			m_Size = size;
		}

		/// <summary>
		/// Index and lineLength are ignored. With a size of 80 × 40, a horizontal line gets 80
		/// along and 40 across, and a vertical one gets 40 along and 80 across.
		/// </summary>
		protected override float GetCellAlong(int index, int lineLength)
		{
			return m_bHorizontal? m_Size.Width: m_Size.Height;
		}

		protected override float GetCellAcross(int index)
		{
			return m_bHorizontal? m_Size.Height: m_Size.Width;
		}

		protected NSizeF m_Size;
	}
}
