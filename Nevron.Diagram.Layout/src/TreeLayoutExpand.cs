namespace Nevron.Diagram.Layout
{
	/// <summary>
	/// An enumerator that specifies the tree expand mode.
	/// </summary>
	public enum TreeLayoutExpand
	{
		/// <summary>
		/// Expand the tree top to bottom.
		/// </summary>
		TopToBottom,

		/// <summary>
		/// Expand the tree bottom to top.
		/// </summary>
		BottomToTop,

		/// <summary>
		/// Expand the tree left to right.
		/// </summary>
		LeftToRight,

		/// <summary>
		/// Expand the tree right to left.
		/// </summary>
		RightToLeft
	}
}
