namespace Nevron.Diagram.Layout
{
	/// <summary>
	/// An enumerator that specifies the target (sub-tree or entire tree) of a tree layout.
	/// </summary>
	public enum TreeLayoutTarget
	{
		/// <summary>
		/// Layout the sub-tree rooted at a given tree node.
		/// </summary>
		SubTree,

		/// <summary>
		/// Layout the entire tree.
		/// </summary>
		EntireTree
	}
}
