using System;
using System.Collections;

namespace Nevron.Diagram.DataStructures
{
	/// <summary>
	/// A graph vertex (a 2D shape) with its incoming and outgoing edges.
	/// </summary>
	public class NGraphVertex : NGraphPart
	{
		public NGraphVertex(NShape shape) : base(shape)
		{
			m_IncomingEdges = new ArrayList();
			m_OutgoingEdges = new ArrayList();
		}
		/// <summary>
		/// The vertices at the other ends of the edges, each once.
		/// </summary>
		public NGraphVertexList NeighbourVertices
		{
			get
			{
				NGraphVertexList list = new NGraphVertexList();
				foreach(NGraphEdge edge in m_OutgoingEdges)
					list.AddNoDuplicates(edge.ToVertex);
				foreach(NGraphEdge edge in m_IncomingEdges)
					list.AddNoDuplicates(edge.FromVertex);
				return list;
			}
		}

		internal ArrayList m_IncomingEdges;
		internal ArrayList m_OutgoingEdges;
	}
}
