namespace Nevron.Dom
{
	public sealed class NNodeTree
	{
		private NNodeTree()
		{
		}

		/// <summary>
		/// The number of ParentNode steps from node up to ancestor: 0 for the ancestor itself,
		/// -1 when node is not under ancestor.
		/// </summary>
		public static int DepthFromAncestor(INNodeContainer ancestor, INNode node)
		{
			int depth = 0;
			for (; node != null; node = node.ParentNode, depth++)
			{
				if (node == ancestor)
					return depth;
			}
			return -1;
		}
	}
}
