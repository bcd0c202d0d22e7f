/*
 * Observer called before and after an attribute property changes, and when an attribute changes;
 * the before call returns a bool.
 */
namespace Nevron.Dom
{
	public interface INAttributeObserver
	{
		bool OnAttributePropertyChanging(string fullAttributeName, string propertyName, object newValue);
		void OnAttributePropertyChanged(string fullAttributeName, string propertyName);
		void OnAttributeChanged(string fullAttributeName);
	}
}
