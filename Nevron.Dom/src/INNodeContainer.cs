/*
 * Node container that reads children by index and counts, lists and enumerates children and
 * descendants through an INFilter and a depth. SetChildIndex reorders a child.
 */
using Nevron.Utility;

namespace Nevron.Dom
{
	public interface INNodeContainer : INNode
	{
		INNode GetChildAt(int index);
		int IndexOfChild(INNode node);
		int ChildrenCount(INFilter filter);
		NNodeList Children(INFilter filter);
		bool IsDescendant(INNode node, int depth);
		int DescendantsCount(INFilter filter, int depth);
		void AccumulateDescendants(INFilter filter, int depth, NNodeList list);
		NNodeList Descendants(INFilter filter, int depth);
		int SetChildIndex(INNode node, int index);
		NNodeEnumerator GetEnumerator(INFilter filter);
	}
}
