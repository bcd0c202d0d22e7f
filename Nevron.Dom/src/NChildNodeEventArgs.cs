/*
 * Event data pairing a parent node with a child node, both in readonly fields.
 */
using System;

namespace Nevron.Dom
{
	public class NChildNodeEventArgs : EventArgs
	{
		public NChildNodeEventArgs(INNode parent, INNode child)
		{
			Parent = parent;
			Child = child;
		}

		public readonly INNode Parent;
		public readonly INNode Child;
	}
}
