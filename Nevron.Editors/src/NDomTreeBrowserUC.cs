namespace Nevron.Editors
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Nevron.Dom;

	/// <summary>
	/// Shows a node and its descendants in a tree view.
	/// </summary>
	public class NDomTreeBrowserUC : UserControl, IDOMBrowser
	{
		public NDomTreeBrowserUC()
		{
			m_TreeNodeBuilder = new NDomTreeNodeBuilder();

			DomTreeView = new TreeView();
			DomTreeView.Dock = DockStyle.Fill;
			DomTreeView.HideSelection = false;
			DomTreeView.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
			DomTreeView.DoubleClick += new EventHandler(OnTreeViewDoubleClick);
			Controls.Add(DomTreeView);
		}

		/// <summary>
		/// Gets or sets the root node of the tree.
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

				DomTreeView.Nodes.Clear();
				if(value != null)
				{
					TreeNode root = m_TreeNodeBuilder.BuildTreeNode(value);
					DomTreeView.Nodes.Add(root);
					root.Expand();
				}

				// The old selection is gone with the old tree.
				OnAfterSelect(this, null);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public INNode SelectedNode
		{
			get
			{
				TreeNode treeNode = DomTreeView.SelectedNode;
				// Mono's tree view forgets its selection when its handle is destroyed (a dialog
				// closes); the last selected node stands in then.
				if(treeNode == null && !DomTreeView.IsHandleCreated)
					treeNode = m_SelectedTreeNode;
				return treeNode == null ? null : (INNode)treeNode.Tag;
			}
			set
			{
				DomTreeView.SelectedNode = FindTreeNode(DomTreeView.Nodes, value);
			}
		}

		public NDomTreeNodeBuilder DomTreeNodeBuilder
		{
			get
			{
				return m_TreeNodeBuilder;
			}
		}

		public event EventHandler SelectedObjectChanged;

		public event EventHandler SelectedObjectDoubleClicked;

		TreeNode FindTreeNode(TreeNodeCollection treeNodes, INNode node)
		{
			foreach(TreeNode treeNode in treeNodes)
			{
				if(treeNode.Tag == node)
					return treeNode;

				TreeNode found = FindTreeNode(treeNode.Nodes, node);
				if(found != null)
					return found;
			}
			return null;
		}

		void OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			m_SelectedTreeNode = e == null ? null : e.Node;
			if(SelectedObjectChanged != null)
				SelectedObjectChanged(this, EventArgs.Empty);
		}

		void OnTreeViewDoubleClick(object sender, EventArgs e)
		{
			if(SelectedNode != null && SelectedObjectDoubleClicked != null)
				SelectedObjectDoubleClicked(this, EventArgs.Empty);
		}

		public TreeView DomTreeView;

		NDomTreeNodeBuilder m_TreeNodeBuilder;
		TreeNode m_SelectedTreeNode;
		INNode m_Node;
	}
}
