using System;

namespace Nevron.Diagram.DataStructures
{
	/// <summary>
	/// A tree vertex with its children in the order they were reached.
	/// </summary>
	public class NTreeVertex : NGraphVertex
	{
		public NTreeVertex(NShape shape) : base(shape)
		{
			m_Children = new NGraphVertexList();
		}
		public NGraphVertexList Children
		{
			get { return m_Children; }
		}

		internal NGraphVertexList m_Children;
	}
}
