/*
 * Event data for a cancellable node property change, holding the node, property name and proposed
 * value; handlers veto through Cancel.
 */
using System.ComponentModel;

namespace Nevron.Dom
{
	public class NNodePropertyCancelEventArgs : CancelEventArgs
	{
		public NNodePropertyCancelEventArgs(INNode node, string propertyName, object newValue)
		{
			Node = node;
			PropertyName = propertyName;
			NewValue = newValue;
		}

		public readonly INNode Node;
		public readonly string PropertyName;
		public readonly object NewValue;
	}
}
