/*
 * Lists the children of Node as items made by an NDomListBoxItemBuilder. The list selection maps
 * back to nodes through each item's Tag. Setting Node refills the list and raises
 * SelectedObjectChanged, as do list selection changes. A double-click raises
 * SelectedObjectDoubleClicked only when a node is selected.
 */
namespace Nevron.Editors
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Nevron.Dom;
	using Nevron.UI.WinForm.Controls;

	/// <summary>
	/// Shows the children of a node in a list box.
	/// </summary>
	public class NDomListBoxBrowserUC : UserControl, IDOMBrowser
	{
		public NDomListBoxBrowserUC()
		{
			m_ListBoxItemBuilder = new NDomListBoxItemBuilder();

			ListBox = new NListBox();
			ListBox.Dock = DockStyle.Fill;
			// Lets the docked list fill its area exactly instead of snapping its height to whole
			// items.
			ListBox.IntegralHeight = false;
			ListBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			ListBox.DoubleClick += new EventHandler(OnListBoxDoubleClick);
			Controls.Add(ListBox);
		}

		/// <summary>
		/// Gets or sets the node whose children are listed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode Node
		{
			get
			{
				return m_Node;
			}
			set
			{
				m_Node = value;

				ListBox.Items.Clear();

				// Every child is listed, in DOM order: the move commands rely on equal indices.
				INNodeContainer container = value as INNodeContainer;
				// A node that is null or not a container leaves the list empty.
				if(container != null)
				{
					int count = container.ChildrenCount(null);
					for(int i = 0; i < count; i++)
						ListBox.Items.Add(m_ListBoxItemBuilder.BuildListBoxItem(container.GetChildAt(i)));
				}

				// Raised explicitly so listeners always hear of the refill, whatever the list
				// itself reports.
				OnSelectedIndexChanged(this, EventArgs.Empty);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode SelectedNode
		{
			get
			{
				NListBoxItem item = ListBox.SelectedItem as NListBoxItem;
				// Items must carry their node in Tag: this getter casts it, and the setter
				// compares it.
				return item == null ? null : (INNode)item.Tag;
			}
			set
			{
				// Compares by reference without stopping early, so the last matching item wins.
				// With no match the index stays -1 and the selection is cleared; every item must
				// be an NListBoxItem.
				int index = -1;
				for(int i = 0; i < ListBox.Items.Count; i++)
				{
					if(((NListBoxItem)ListBox.Items[i]).Tag == value)
						index = i;
				}
				ListBox.SelectedIndex = index;
			}
		}

		public NDomListBoxItemBuilder ListBoxItemBuilder
		{
			get
			{
				return m_ListBoxItemBuilder;
			}
		}

		public event EventHandler SelectedObjectChanged;

		public event EventHandler SelectedObjectDoubleClicked;

		void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if(SelectedObjectChanged != null)
				SelectedObjectChanged(this, EventArgs.Empty);
		}

		void OnListBoxDoubleClick(object sender, EventArgs e)
		{
			if(SelectedNode != null && SelectedObjectDoubleClicked != null)
				SelectedObjectDoubleClicked(this, EventArgs.Empty);
		}

		public NListBox ListBox;

		NDomListBoxItemBuilder m_ListBoxItemBuilder;
		INNode m_Node;
	}
}
