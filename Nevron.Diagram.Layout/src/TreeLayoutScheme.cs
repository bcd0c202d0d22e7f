namespace Nevron.Diagram.Layout
{
	/// <summary>
	/// An enumerator that specifies the tree layout scheme.
	/// </summary>
	public enum TreeLayoutScheme
	{
		/// <summary>
		/// A normal tree layout.
		/// </summary>
		Normal,

		/// <summary>
		/// A normal compressed tree layout in which nodes are more compactly laid out.
		/// </summary>
		NormalCompressed,

		/// <summary>
		/// A tree layout where all level items are aligned with the super item like a compressed tree.
		/// </summary>
		Containment,

		/// <summary>
		/// An explorer layout that mimics the Windows explorer layout.
		/// </summary>
		Explorer
	}
}
