namespace Nevron.Editors
{
	using Nevron.Dom;
	using Nevron.UI.WinForm.Controls;

	/// <summary>
	/// Builds the list box item of a DOM node.
	/// </summary>
	public class NDomListBoxItemBuilder
	{
		public virtual NListBoxItem BuildListBoxItem(INNode node)
		{
			NListBoxItem item = new NListBoxItem();
			item.Text = NDomHelpers.GetDisplayStringForNode(node);
			item.Tag = node;
			return item;
		}
	}
}
