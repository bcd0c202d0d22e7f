namespace Nevron.Editors
{
	using System.ComponentModel;
	using Nevron.Dom;
	using Nevron.UI.WinForm.Controls;

	///////////////////////////////////////////////////////////////////////////
	// Struct DomListCommandInfo
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct DomListCommandInfo
	{
		public DomListCommandInfo(NListBox listBox, INNodeComposite node, NDomListBoxItemBuilder listBoxItemBuilder)
		{
			ListBox				= listBox;
			Node				= node;
			ListBoxItemBuilder	= listBoxItemBuilder;
		}

		/// <summary>
		/// The list that shows the children of Node, in their order.
		/// </summary>
		public NListBox					ListBox;

		/// <summary>
		/// The composite whose children are edited.
		/// </summary>
		public INNodeComposite			Node;

		public NDomListBoxItemBuilder	ListBoxItemBuilder;
	}
}
