namespace Nevron.Diagram.Layout
{
	/// <summary>
	/// An enumerator that specifies how a node is being re-sized on layout.
	/// </summary>
	public enum TreeLayoutExpandResize
	{
		/// <summary>
		/// Does not resize a node when it is being laid out.
		/// </summary>
		DoNotResize,

		/// <summary>
		/// Re-sizes the node during layout to fill the max size of the items in its hierarchy level.
		/// </summary>
		EqualToMaxSizeInLevel,

		/// <summary>
		/// Re-sizes the node during layout to fill the max size in the entire tree.
		/// </summary>
		EqualToMaxSizeInTree
	}
}
