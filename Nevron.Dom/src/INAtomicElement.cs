/*
 * Element whose parts are read by index through GetAtomAt.
 */
namespace Nevron.Dom
{
	public interface INAtomicElement : INElement
	{
		object GetAtomAt(int index);
	}
}
