/*
 * Delegate for child node events, taking NChildNodeEventArgs and returning nothing.
 */
namespace Nevron.Dom
{
	public delegate void ChildNodeEventHandler(NChildNodeEventArgs args);
}
