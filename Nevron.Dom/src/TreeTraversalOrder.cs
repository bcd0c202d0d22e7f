/*
 * Order of a tree walk: level by level, or depth first visiting a node before or after its
 * children.
 */
namespace Nevron.Dom
{
	public enum TreeTraversalOrder
	{
		BreadthFirst,
		DepthFirstPreOrder,
		DepthFirstPostOrder
	}
}
