using System;
using Nevron.Dom;

namespace Nevron.Diagram
{
	/// <summary>
	/// A view event about a node, e.g. the node hit by a click.
	/// </summary>
	public class NNodeViewEventArgs : EventArgs
	{
		public NNodeViewEventArgs(INNode hitNode)
		{
			m_HitNode = hitNode;
		}
		public INNode HitNode
		{
			get { return m_HitNode; }
		}

		internal INNode m_HitNode;
	}
}
