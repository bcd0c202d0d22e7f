/*
 * An iterator restarts with Reset and hands out each next object from MoveNext.
 */
namespace Nevron.Utility
{
	public interface INIterator
	{
		void Reset();
		object MoveNext();
	}
}
