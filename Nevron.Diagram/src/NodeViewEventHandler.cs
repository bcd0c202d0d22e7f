/*
 * Delegate for node view events, taking NNodeViewEventArgs and returning nothing.
 */
namespace Nevron.Diagram
{
	public delegate void NodeViewEventHandler(NNodeViewEventArgs args);
}
