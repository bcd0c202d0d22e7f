using System;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// Places the items in lines (rows when the expand mode is horizontal, columns when vertical) from the
	// item layout origin. Each item gets a cell of its own size in the expand direction and the line size
	// across it; the item content is then aligned in its cell
	//-----------------------------------------------------------------------------------------------------------
	public class NLayoutItemIterator
	{
		public NLayoutItemIterator(NItemLayout layout, NLayoutItemCollection items)
		{
			m_Layout = layout;
			m_Items = items;
			m_bHorizontal = layout.m_ExpandMode == ItemLayoutExpandMode.Horizontal;
		}

		public virtual void DoLayout()
		{
			int count = m_Items.Count;
			if (count == 0)
				return;

			int lineLength = GetLineLength();
			float alongSpacing = m_bHorizontal? m_Layout.m_fHorizSpacing: m_Layout.m_fVerticalSpacing;
			float acrossSpacing = m_bHorizontal? m_Layout.m_fVerticalSpacing: m_Layout.m_fHorizSpacing;
			float across = m_bHorizontal? m_Layout.m_Origin.Y: m_Layout.m_Origin.X;

			for (int start = 0; start < count; start += lineLength)
			{
				int end = Math.Min(start + lineLength, count);

				float lineSize = 0;
				for (int i = start; i < end; i++)
					lineSize = Math.Max(lineSize, GetCellAcross(i));

				float along = m_bHorizontal? m_Layout.m_Origin.X: m_Layout.m_Origin.Y;
				for (int i = start; i < end; i++)
				{
					float size = GetCellAlong(i, lineLength);
					NLayoutItem item = m_Items[i];

					if (m_bHorizontal)
						item.m_ItemBounds = new Nevron.GraphicsCore.NRectangleF(along, across, size, lineSize);
					else
						item.m_ItemBounds = new Nevron.GraphicsCore.NRectangleF(across, along, lineSize, size);

					item.AlignContentToItemBounds(m_Layout.m_ItemContentAlignment);
					along += size + alongSpacing;
				}

				across += lineSize + acrossSpacing;
			}
		}

		// The cell size of an item in the expand direction, when the lines hold lineLength items
		protected virtual float GetCellAlong(int index, int lineLength)
		{
			Nevron.GraphicsCore.NRectangleF bounds = m_Items[index].m_ItemBounds;
			return m_bHorizontal? bounds.Width: bounds.Height;
		}

		// The cell size of an item across the expand direction
		protected virtual float GetCellAcross(int index)
		{
			Nevron.GraphicsCore.NRectangleF bounds = m_Items[index].m_ItemBounds;
			return m_bHorizontal? bounds.Height: bounds.Width;
		}

		// Items per line: the maximum column (row) count when the layout constrains the dimension,
		// otherwise the most items whose lines fit in the maximum width (height)
		protected int GetLineLength()
		{
			int count = m_Items.Count;

			if (m_Layout.m_ConstrainMode == ItemLayoutConstrainMode.Dimension)
			{
				uint max = m_bHorizontal? m_Layout.m_MaxColumnCount: m_Layout.m_nMaxRowCount;
				return (int)Math.Max(1, Math.Min(max, (uint)count));
			}

			float maxSize = m_bHorizontal? m_Layout.m_fMaxWidth: m_Layout.m_fMaxHeight;
			float spacing = m_bHorizontal? m_Layout.m_fHorizSpacing: m_Layout.m_fVerticalSpacing;

			for (int lineLength = count; lineLength > 1; lineLength--)
			{
				bool fits = true;
				for (int start = 0; start < count && fits; start += lineLength)
				{
					float size = -spacing;
					for (int i = start; i < Math.Min(start + lineLength, count); i++)
						size += GetCellAlong(i, lineLength) + spacing;

					fits = size <= maxSize;
				}

				if (fits)
					return lineLength;
			}

			return 1;
		}

		protected NItemLayout m_Layout;
		protected NLayoutItemCollection m_Items;
		protected bool m_bHorizontal;
	}
}
