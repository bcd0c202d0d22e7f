namespace Nevron.Diagram.Layout
{
	/// <summary>
	/// An enumerator that specifies how a SmartLayout instance is going to constrain the diagram items.
	/// </summary>
	public enum ItemLayoutConstrainMode
	{
		/// <summary>
		/// Expand the size of the items so that they all fit into the rectangle limit.
		/// </summary>
		Expand,

		/// <summary>
		/// Constrain the dimension that is different from the rectangle limit so that all items are placed in a single column or row.
		/// </summary>
		Dimension
	}
}
