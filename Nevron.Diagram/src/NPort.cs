using System;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
	/// <summary>
	/// A point of a shape to which connector ends glue.
	/// </summary>
	[Serializable]
	public abstract class NPort : NDiagramElement
	{
		public abstract NPointF Location
		{
			get;
		}
		/// <summary>
		/// The point where a connector end glued to this port lies, given the point the connector
		/// comes from.
		/// </summary>
		public virtual NPointF GetGluePoint(NPointF from)
		{
			return this.Location;
		}
		public override bool CanInsertChild(int index, INNode node)
		{
			return false;
		}
	}
}
