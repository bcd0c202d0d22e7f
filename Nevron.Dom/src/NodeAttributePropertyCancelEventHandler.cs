/*
 * Delegate for the cancellable attribute property event; handlers veto by setting Cancel.
 */
namespace Nevron.Dom
{
	public delegate void NodeAttributePropertyCancelEventHandler(NNodeAttributePropertyCancelEventArgs args);
}
