/*
 * Delegate for the attribute property notification, taking only the event data and no sender.
 */
namespace Nevron.Dom
{
	public delegate void NodeAttributePropertyEventHandler(NNodeAttributePropertyEventArgs args);
}
