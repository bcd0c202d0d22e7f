namespace Nevron.Editors
{
	using System.Windows.Forms;
	using Nevron.Dom;

	/// <summary>
	/// Builds the tree node of a DOM node, with the tree nodes of all its children.
	/// </summary>
	public class NDomTreeNodeBuilder
	{
		public virtual TreeNode BuildTreeNode(INNode node)
		{
			TreeNode treeNode = new TreeNode(NDomHelpers.GetDisplayStringForNode(node));
			treeNode.Tag = node;

			// Every child is shown, in DOM order: the move commands rely on equal indices.
			INNodeContainer container = node as INNodeContainer;
			if(container != null)
			{
				int count = container.ChildrenCount(null);
				for(int i = 0; i < count; i++)
					treeNode.Nodes.Add(BuildTreeNode(container.GetChildAt(i)));
			}

			return treeNode;
		}
	}
}
