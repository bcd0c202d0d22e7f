using System;
using Nevron.Dom;

namespace Nevron.Diagram
{
	/// <summary>
	/// The labels of a shape, one of them the default label.
	/// </summary>
	[Serializable]
	public class NLabelCollection : NDiagramElementCollection
	{
		public Guid DefaultLabelUniqueId
		{
			get { return m_DefaultLabelUniqueId; }
			set { m_DefaultLabelUniqueId = value; }
		}
		public NLabel DefaultLabel
		{
			get { return GetChildFromUniqueId(m_DefaultLabelUniqueId) as NLabel; }
		}
		public override bool CanInsertChild(int index, INNode node)
		{
			return node is NLabel && base.CanInsertChild(index, node);
		}

		internal Guid m_DefaultLabelUniqueId;
	}
}
