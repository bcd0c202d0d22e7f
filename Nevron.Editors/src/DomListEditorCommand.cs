namespace Nevron.Editors
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.Utility;
	using Nevron.Dom;
	using Nevron.UI.WinForm.Controls;

	#region class DomListEditorCommand

	///////////////////////////////////////////////////////////////////////////
	// Class DomListEditorCommand
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	[NIcon("Framework.New.ico")]
	public abstract class DomListEditorCommand : NListBoxCommand
	{
		public DomListEditorCommand(string tooltipText) : base(tooltipText)
		{}

		public override bool CanExecute(ref DomListCommandInfo info)
		{
			// A new child needs a composite to go into.
			return info.Node != null;
		}

		public override void Execute(ref DomListCommandInfo info)
		{
			INNode node = CreateNewNode();

			if(node != null)
			{
				// Appended to the composite and to the list, so list and child indices stay equal.
				info.Node.InsertChild(info.Node.ChildrenCount(null), node);

				NListBoxItem item = info.ListBoxItemBuilder.BuildListBoxItem(node);
				info.ListBox.Items.Add(item);
				info.ListBox.SelectedItem = item;
			}

			info.ListBox.Focus();
		}

		/// <summary>
		/// Creates the node to add, or returns null to add nothing.
		/// </summary>
		public abstract INNode CreateNewNode();
	}

	#endregion

	#region class DomListInsertCommand

	///////////////////////////////////////////////////////////////////////////
	// Class DomListInsertCommand
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DomListInsertCommand : DomListEditorCommand
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public DomListInsertCommand(string tooltipText) : base(tooltipText)
		{}

		////////// Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public DomListInsertCommand(string tooltipText, NTypeInstanceInfoCollection collection) : base(tooltipText)
		{
			// Save collection
			m_Collection = collection;
		}

		#endregion

		#region Public Methods

		////////// CreateNewNode
		/// <summary>
		/// Summary description for CreateNewNode.
		/// </summary>
		public override INNode CreateNewNode()
		{
			// New create object instance form
			using(NCreateObjectInstanceForm objectInstanceForm = new NCreateObjectInstanceForm(m_Collection))
			{
				// Set form's text
				objectInstanceForm.Text = TooltipText;

				// Show the form
				if(objectInstanceForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
					return null;

				// Return the created object
				return(INNode)objectInstanceForm.NewObject;
			}
		}

		#endregion

		#region Protected Members

		/// <summary>
		/// Collection for which new objects are created.
		/// </summary>
		protected NTypeInstanceInfoCollection m_Collection;

		#endregion
	}

	#endregion

	#region class DomListMoveDownCommand

	///////////////////////////////////////////////////////////////////////////
	// Class DomListMoveDownCommand
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	[NIcon("Framework.DownArrow.ico")]
	public class DomListMoveDownCommand : NListBoxCommand
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public DomListMoveDownCommand() : base("Move Down")
		{}
		
		#endregion

		#region Public Methods

		////////// CanExecute
		/// <summary>
		/// Summary description for CanExecute.
		/// </summary>
		public override bool CanExecute(ref DomListCommandInfo info)
		{
			// Get list box
			NListBox    listBox	= info.ListBox;

			// Get selected item
			NListBoxItem item = (NListBoxItem)listBox.SelectedItem;

			// Null ?
			if(item == null)
				return false;

			// Get index
			int itemIndex = listBox.Items.IndexOf(item);

			// Pass
			return(itemIndex < listBox.Items.Count - 1);
		}
		////////// Execute
		/// <summary>
		/// Summary description for Execute.
		/// </summary>
		public override void Execute(ref DomListCommandInfo info)
		{
			// Get list box
			NListBox    listBox	= info.ListBox;

			// Get selected item
			NListBoxItem item		= (NListBoxItem)listBox.SelectedItem;

			// Get index
			int itemIndex			= listBox.Items.IndexOf(item);


			////////// Exchange items
			listBox.Items.Remove(item);
			// After Remove, indexes above the item shift down by one, so inserting at itemIndex +
			// 1 places it one step lower. Example: from index 2 of 5 it moves to 3.
			listBox.Items.Insert(itemIndex + 1, item);


			////////// Exchange nodes
			INNode childNode            = item.Tag as INNode;
			// The node tree is reordered to match the list; CanExecute has already ensured the
			// item is not last.
			INNodeComposite parentNode  = childNode.ParentNode as INNodeComposite;
			// The list index is used as the child index, which assumes the list shows every child
			// of the parent in the same order.
			parentNode.SetChildIndex(childNode, itemIndex + 1);


			////////// Select new item
			listBox.SelectedIndex = itemIndex + 1;

			
			////////// Focus list box
			listBox.Focus();
		}

		#endregion
	}

	#endregion

	#region class DomListMoveUpCommand

	///////////////////////////////////////////////////////////////////////////
	// Class DomListMoveUpCommand
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	[NIcon("Framework.UpArrow.ico")]
	public class DomListMoveUpCommand : NListBoxCommand
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public DomListMoveUpCommand() : base("Move Up")
		{}
		
		#endregion

		#region Public Methods

		////////// CanExecute
		/// <summary>
		/// Summary description for CanExecute.
		/// </summary>
		public override bool CanExecute(ref DomListCommandInfo info)
		{
			// Get list box
			NListBox    listBox	= info.ListBox;

			// Get selected item
			NListBoxItem item		= (NListBoxItem)listBox.SelectedItem;

			// Null ?
			if(item == null)
				return false;

			// Get index
			int itemIndex = listBox.Items.IndexOf(item);

			// Pass
			return(itemIndex > 0);
		}


		////////// Execute
		/// <summary>
		/// Summary description for Execute.
		/// </summary>
		public override void Execute(ref DomListCommandInfo info)
		{
			// Get list box
			ListBox	listBox	= info.ListBox;

			// Get selected item
			NListBoxItem	item		= (NListBoxItem)listBox.SelectedItem;

			// Get index
			int itemIndex			= listBox.Items.IndexOf(item);


			////////// Exchange items
			listBox.Items.Remove(item);
			// Inserting at itemIndex - 1 after Remove moves the item one step up. Example: index 3
			// becomes 2. CanExecute ensures the index is above 0.
			listBox.Items.Insert(itemIndex - 1, item);


			////////// Exchange nodes
			INNode childNode            = item.Tag as INNode;
			// The parent is taken from the node itself, not from the editor's Node.
			INNodeComposite parentNode  = childNode.ParentNode as INNodeComposite;
			// Keeps the child order in step with the list order, as Move Down does.
			parentNode.SetChildIndex(childNode, itemIndex - 1);


			////////// Select new item
			listBox.SelectedIndex = itemIndex - 1;
			
			
			////////// Focus list box
			listBox.Focus();
		}
		#endregion
	}

	#endregion
}
