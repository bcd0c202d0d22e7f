namespace Nevron.Editors
{
	using Nevron.Dom;

	/// <summary>
	/// An editor that edits one node.
	/// </summary>
	public interface INDomNodeEditor
	{
		INNode Node { get; set; }
	}
}
