/*
 * Event data naming the node and property of a node property change, with no value.
 */
using System;

namespace Nevron.Dom
{
	public class NNodePropertyEventArgs : EventArgs
	{
		public NNodePropertyEventArgs(INNode node, string propertyName)
		{
			Node = node;
			PropertyName = propertyName;
		}

		public readonly INNode Node;
		public readonly string PropertyName;
	}
}
