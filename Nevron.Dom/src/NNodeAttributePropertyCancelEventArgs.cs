/*
 * Event data for a cancellable change to a property of a node attribute. It carries the node,
 * attribute, property and proposed value, and a handler vetoes the change through Cancel.
 */
using System.ComponentModel;

namespace Nevron.Dom
{
	public class NNodeAttributePropertyCancelEventArgs : CancelEventArgs
	{
		public NNodeAttributePropertyCancelEventArgs(INNode node, string attributeName, string propertyName, object newValue)
		{
			Node = node;
			AttributeName = attributeName;
			PropertyName = propertyName;
			NewValue = newValue;
		}

		public readonly INNode Node;
		public readonly string AttributeName;
		public readonly string PropertyName;
		public readonly object NewValue;
	}
}
