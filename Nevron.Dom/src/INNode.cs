/*
 * Root node interface, exposing only the parent node.
 */
namespace Nevron.Dom
{
	public interface INNode
	{
		INNode ParentNode { get; }
	}
}
