using System;

namespace Nevron.Diagram.DataStructures
{
	/// <summary>
	/// A vertex or an edge of a graph: the shape it stands for and a tag for the algorithms.
	/// </summary>
	public abstract class NGraphPart
	{
		public NGraphPart(NShape shape)
		{
			m_Shape = shape;
		}
		public NShape Shape
		{
			get { return m_Shape; }
		}
		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}

		internal NShape m_Shape;
		internal object m_Tag;
	}
}
