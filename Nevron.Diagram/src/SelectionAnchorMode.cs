/*
 * Two anchor choices: the first selected node or the last one.
 */
namespace Nevron.Diagram
{
	public enum SelectionAnchorMode
	{
		FirstSelected,
		LastSelected
	}
}
