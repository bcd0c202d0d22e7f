/*
 * Delegate for the node property notification, taking only the event data and no sender.
 */
namespace Nevron.Dom
{
	public delegate void NodePropertyEventHandler(NNodePropertyEventArgs args);
}
