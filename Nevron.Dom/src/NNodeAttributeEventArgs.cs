/*
 * Event data naming a node and one of its attributes, both in readonly fields set once in the
 * constructor.
 */
using System;

namespace Nevron.Dom
{
	public class NNodeAttributeEventArgs : EventArgs
	{
		public NNodeAttributeEventArgs(INNode node, string attributeName)
		{
			Node = node;
			AttributeName = attributeName;
		}

		public readonly INNode Node;
		public readonly string AttributeName;
	}
}
