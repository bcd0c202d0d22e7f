using System;
using Nevron.Dom;

namespace Nevron.Diagram
{
	/// <summary>
	/// A layer of a drawing document; it holds shapes only.
	/// </summary>
	[Serializable]
	public class NLayer : NDiagramElementCollection
	{
		public override bool CanInsertChild(int index, INNode node)
		{
			return node is NShape && base.CanInsertChild(index, node);
		}
	}
}
