/*
 * Gives a count of attribute lists, each read by index.
 */
namespace Nevron.Dom
{
	public interface INIndexedAttributeContainer
	{
		int GetAttributesCount();
		NAttributeList GetAttributesAt(int index);
	}
}
