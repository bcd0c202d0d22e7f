/*
 * An attribute exposes its short name, its full name and its container.
 */
namespace Nevron.Dom
{
	public interface INAttribute
	{
		string AttributeName { get; }
		string FullAttributeName { get; }
		INAttributeContainer AttributeContainer { get; }
	}
}
