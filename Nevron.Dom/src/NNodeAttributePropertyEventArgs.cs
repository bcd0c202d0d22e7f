/*
 * Event data naming the node, attribute and property of an attribute property change, with no
 * value and no cancel.
 */
using System;

namespace Nevron.Dom
{
	public class NNodeAttributePropertyEventArgs : EventArgs
	{
		public NNodeAttributePropertyEventArgs(INNode node, string attributeName, string propertyName)
		{
			Node = node;
			AttributeName = attributeName;
			PropertyName = propertyName;
		}

		public readonly INNode Node;
		public readonly string AttributeName;
		public readonly string PropertyName;
	}
}
