/*
 * Node container that can test, insert and remove children by index or by node.
 */
namespace Nevron.Dom
{
	public interface INNodeComposite : INNodeContainer
	{
		bool CanInsertChild(int index, INNode node);
		bool CanRemoveChild(INNode node);
		void InsertChild(int index, INNode node);
		void RemoveChild(INNode node);
		void RemoveChildAt(int index);
	}
}
