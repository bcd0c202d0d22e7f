/*
 * Element container that inserts and removes child elements by index.
 */
namespace Nevron.Dom
{
	public interface INElementComposite : INElementContainer
	{
		void InsertChild(int index, INElement element);
		void RemoveChildAt(int index);
	}
}
