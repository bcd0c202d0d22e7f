using System;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// Places the items in a table: the cells of one column (row) share the largest size in it
	//-----------------------------------------------------------------------------------------------------------
	public class NMinimalTableLayoutItemIterator : NLayoutItemIterator
	{
		public NMinimalTableLayoutItemIterator(NItemLayout layout, NLayoutItemCollection items) : base(layout, items)
		{
		}

		protected override float GetCellAlong(int index, int lineLength)
		{
			float size = 0;
			for (int i = index % lineLength; i < m_Items.Count; i += lineLength)
				size = Math.Max(size, base.GetCellAlong(i, lineLength));

			return size;
		}
	}
}
