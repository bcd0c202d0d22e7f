using System;
using Nevron.Dom;

namespace Nevron.Diagram
{
	/// <summary>
	/// The ports of a shape, one of them the default port to which connectors glue.
	/// </summary>
	[Serializable]
	public class NPortCollection : NDiagramElementCollection
	{
		public Guid DefaultPortUniqueId
		{
			get { return m_DefaultPortUniqueId; }
			set { m_DefaultPortUniqueId = value; }
		}
		public NPort DefaultPort
		{
			get { return GetChildFromUniqueId(m_DefaultPortUniqueId) as NPort; }
		}
		public override bool CanInsertChild(int index, INNode node)
		{
			return node is NPort && base.CanInsertChild(index, node);
		}

		internal Guid m_DefaultPortUniqueId;
	}
}
