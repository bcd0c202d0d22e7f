namespace Nevron.Diagram.Layout
{
	/// <summary>
	/// An enumerator that specifies the size mode of an item layout.
	/// </summary>
	public enum ItemLayoutSizeMode
	{
		/// <summary>
		/// Items are not resized and they are aligned on the minimal size of their CellSlot to form
		/// table rows and columns (default). In result, items in different rows and columns are aligned and they might overlap a lot.
		/// </summary>
		MinimalTable,

		/// <summary>
		/// Items have the same width and height - the maximum width and height of all items (Tile and RadialTile).
		/// </summary>
		EqualToMaxItem,

		/// <summary>
		/// Items are resized to a minimal size (Tile and RadialTile).
		/// </summary>
		Minimal
	}
}
