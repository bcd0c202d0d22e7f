namespace Nevron.Diagram.Layout
{
	/// <summary>
	/// An enumerator that specifies how children in a given hierarchy level are resized.
	/// </summary>
	public enum TreeLayoutSpanResize
	{
		/// <summary>
		/// Does not resize the items.
		/// </summary>
		DoNotResize,

		/// <summary>
		/// Re-sizes children in a given hierarchy level to the maximum size in that hiearchy level.
		/// </summary>
		EqualToMaxSizeInLevel,

		/// <summary>
		/// Re-sizes children in a given hierarchy level to the maximum size in the entire tree.
		/// </summary>
		EqualToMaxSizeInTree,

		/// <summary>
		/// Re-sizes children in a given hierarchy level to the fit the maximum size of their first child in the next level.
		/// </summary>
		EqualToChildrenSize
	}
}
