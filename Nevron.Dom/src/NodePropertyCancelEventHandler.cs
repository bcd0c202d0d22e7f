/*
 * Delegate for the cancellable node property event; a handler vetoes by setting Cancel.
 */
namespace Nevron.Dom
{
	public delegate void NodePropertyCancelEventHandler(NNodePropertyCancelEventArgs args);
}
