namespace Nevron.Editors
{
	/// <summary>
	/// A node that provides its own editor.
	/// </summary>
	public interface INDomEditableNode
	{
		INDomNodeEditor DomNodeEditor { get; }
	}
}
