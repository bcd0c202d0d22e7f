using System;

namespace Nevron.Diagram.DataStructures
{
	/// <summary>
	/// A directed graph edge: a connector from the vertex of its FromShape to that of its ToShape.
	/// </summary>
	public class NGraphEdge : NGraphPart
	{
		public NGraphEdge(NShape shape, NGraphVertex fromVertex, NGraphVertex toVertex) : base(shape)
		{
			m_FromVertex = fromVertex;
			m_ToVertex = toVertex;
			fromVertex.m_OutgoingEdges.Add(this);
			toVertex.m_IncomingEdges.Add(this);
		}
		public NGraphVertex FromVertex
		{
			get { return m_FromVertex; }
		}
		public NGraphVertex ToVertex
		{
			get { return m_ToVertex; }
		}

		internal NGraphVertex m_FromVertex;
		internal NGraphVertex m_ToVertex;
	}
}
