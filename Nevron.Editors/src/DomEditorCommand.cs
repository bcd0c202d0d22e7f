namespace Nevron.Editors
{
	using System.Windows.Forms;
	using System.ComponentModel;
	using Nevron.Utility;
	using Nevron.Dom;
	using Nevron.UI.WinForm.Controls;

	#region class DomEditorCommand

	///////////////////////////////////////////////////////////////////////////
	// Class DomEditorCommand
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class DomEditorCommand
	{
		public DomEditorCommand(string tooltipText)
		{
			m_TooltipText = tooltipText;
		}

		/// <summary>
		/// Text of the command's toolbar button tooltip.
		/// </summary>
		public string TooltipText
		{
			get
			{
				return m_TooltipText;
			}
		}

		string m_TooltipText;
	}

	#endregion

	#region class DomTreeCommandInfo

	///////////////////////////////////////////////////////////////////////////
	// Struct DomTreeCommandInfo
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct DomTreeCommandInfo
	{
		#region Constructors

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public DomTreeCommandInfo(NDomTreeNodeBuilder treeNodeBuilder, TreeView treeView)
		{
			// A struct constructor must assign every field before it returns.
			TreeNodeBuilder = treeNodeBuilder;
			// The tree view is read for its current selection each time a command checks or runs.
			TreeView		= treeView;
		}

		#endregion

		#region Public Members
		
		/// <summary>
		/// TreeNodeBuilder.
		/// </summary>
		public NDomTreeNodeBuilder	TreeNodeBuilder;

		/// <summary>
		/// TreeView.
		/// </summary>
		public TreeView				TreeView;
		#endregion
	}

	#endregion

	#region class DomTreeEditorCommand

	///////////////////////////////////////////////////////////////////////////
	// Class DomTreeEditorCommand
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class DomTreeEditorCommand : DomEditorCommand
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public DomTreeEditorCommand(string tooltipText) : base(tooltipText)
		{}

		#endregion

		#region Public Properties and Methods

		////////// CanExecute
		/// <summary>
		/// Gets whether the command can be executed.
		/// </summary>
		public abstract bool CanExecute(ref DomTreeCommandInfo info);


		////////// Execute
		/// <summary>
		/// Execute command.
		/// </summary>
		public abstract void Execute(ref DomTreeCommandInfo info);

		#endregion
	}

	#endregion

	#region class DomTreeInsertCommand

	///////////////////////////////////////////////////////////////////////////
	// Class DomTreeInsertCommand
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	[NIcon("Framework.New.ico")]
	public abstract class DomTreeInsertCommand : DomTreeEditorCommand
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public DomTreeInsertCommand(string tooltipText) : base(tooltipText)
		{}

		#endregion

		#region Public Properties and Methods

		////////// CanExecute
		/// <summary>
		/// Summary description for CanExecute.
		/// </summary>
		public override bool CanExecute(ref DomTreeCommandInfo info)
		{
			// Is a null node selected?
			TreeNode treeNode = info.TreeView.SelectedNode;
			// Any selected tree node may receive a child; the node type is not checked here.
			return treeNode != null;
		}

		
		////////// Execute
		/// <summary>
		/// Summary description for Execute.
		/// </summary>
		public override void Execute(ref DomTreeCommandInfo info)
		{
			// Get tree view
			TreeView	treeView = info.TreeView;

			// Get selected node
			TreeNode	treeNode = treeView.SelectedNode;
			
			// Ok ?
			if(treeNode != null)
			{
				// Create node
				INNode node = CreateNewNode();

				// Created ?
				if(node != null)
				{
					// Build TreeNode for it
					TreeNode newTreeNode = info.TreeNodeBuilder.BuildTreeNode(node);

					// Add to parent tree node
					treeNode.Nodes.Add(newTreeNode);

					// Add to parent graphic object
					AddToParent(treeNode.Tag as INNode, node);


					////////// Select new node
					treeView.SelectedNode = newTreeNode;
				}
			}

			// Focus tree view
			treeView.Focus();
		}

		#endregion

		#region Protected Methods

		////////// CreateNewNode
		/// <summary>
		/// Create new Dom node.
		/// </summary>
		public abstract INNode CreateNewNode();

		
		////////// AddToParent
		/// <summary>
		/// Add a node to parent.
		/// </summary>
		public abstract void AddToParent(INNode parentNode, INNode newNode);

		#endregion
	}

	#endregion

	#region class DomTreeDeleteCommand

	///////////////////////////////////////////////////////////////////////////
	// Class DomTreeDeleteCommand
	///////////////////////////////////////////////////////////////////////////
	[EditorBrowsable(EditorBrowsableState.Never)]
	[NIcon("Framework.Delete.ico")]
	public class DomTreeDeleteCommand : DomTreeEditorCommand
	{
		#region Constructors and Destructor

		////////// Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public DomTreeDeleteCommand() : base("Delete")
		{}

		#endregion
		
		#region Public Properties and Methods

		////////// CanExecute
		/// <summary>
		/// Summary description for CanExecute.
		/// </summary>
		public override bool CanExecute(ref DomTreeCommandInfo info)
		{
			// If nothing is selected, return false
			TreeNode treeNode = info.TreeView.SelectedNode;
			// With nothing selected there is nothing to delete.
			if(treeNode == null)
				return false;

			// If node could have no parent, return false
			INNode domNode = (INNode)treeNode.Tag;
			// Assumes every tree node carries an INNode in its Tag. Root nodes, whose parent is
			// not a composite, cannot be deleted.
			return(domNode.ParentNode as INNodeComposite != null);
		}

		
		////////// Execute
		/// <summary>
		/// Summary description for Execute.
		/// </summary>
		public override void Execute(ref DomTreeCommandInfo info)
		{
			// Get selected node
			TreeNode	treeNode	= info.TreeView.SelectedNode;

			// Get parent tree node
			TreeNode	parentTN	= treeNode.Parent;

			// Get dom node
			INNode		domNode		= (INNode)treeNode.Tag;

			// Get parent node
			INNodeComposite parentDN = domNode.ParentNode as INNodeComposite;


			// Delete Dom node
			parentDN.RemoveChild(domNode);


			// Remove from parent tree node (the tree's root node has none)
			(parentTN != null ? parentTN.Nodes : info.TreeView.Nodes).Remove(treeNode);

			// Focus tree view
			info.TreeView.Focus();

		}

		#endregion
	}

	#endregion
}
