namespace Nevron.Diagram.Layout
{
	/// <summary>
	/// An enumerator that specifies the direction (expand mode) of an item layout algorithm like the tile layout.
	/// </summary>
	public enum ItemLayoutExpandMode
	{
		/// <summary>
		/// Layout the item horizontally and create a new column when you run out of row space.
		/// </summary>
		Horizontal,

		/// <summary>
		/// Layout the item vertically and create a new row when you run out of column space.
		/// </summary>
		Vertical
	}
}
