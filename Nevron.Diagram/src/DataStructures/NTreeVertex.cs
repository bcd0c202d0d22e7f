using System;

namespace Nevron.Diagram.DataStructures
{
	/// <summary>
	/// A tree vertex with its parent and its children in the order they were reached.
	/// </summary>
	public class NTreeVertex : NGraphVertex
	{
		public NTreeVertex(NShape shape, NTreeVertex parent) : base(shape)
		{
			m_Parent = parent;
			m_Children = new NGraphVertexList();
		}
		public NTreeVertex Parent
		{
			get { return m_Parent; }
		}
		public NGraphVertexList Children
		{
			get { return m_Children; }
		}

		internal NTreeVertex m_Parent;
		internal NGraphVertexList m_Children;
	}
}
