/*
 * Two selection modes: single or multiple.
 */
namespace Nevron.Diagram
{
	public enum DiagramSelectionMode
	{
		Single,
		Multiple
	}
}
