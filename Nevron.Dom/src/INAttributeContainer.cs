/*
 * Container keeping attributes in a list, and getting, setting and naming them by name.
 */
namespace Nevron.Dom
{
	public interface INAttributeContainer
	{
		NAttributeList Attributes { get; }
		string GetAttributeName(INAttribute attribute);
		INAttribute GetAttributeByName(string name);
		void SetAttributeByName(string name, INAttribute attribute);
	}
}
