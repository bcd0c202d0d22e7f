/*
 * Delegate whose handlers receive only NNodeAttributeEventArgs, with no sender.
 */
namespace Nevron.Dom
{
	public delegate void NodeAttributeEventHandler(NNodeAttributeEventArgs args);
}
