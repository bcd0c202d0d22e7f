namespace Nevron.Diagram.Layout
{
	/// <summary>
	/// An enumerator that defines how sibling tree nodes are aligned.
	/// </summary>
	public enum TreeLayoutAlign
	{
		/// <summary>
		/// Sibling tree nodes are aligned to the near side.
		/// </summary>
		Near,

		/// <summary>
		/// Sibling tree nodes are aligned to the center.
		/// </summary>
		Center,

		/// <summary>
		/// Sibling tree nodes are aligned to the far side.
		/// </summary>
		Far
	}
}
