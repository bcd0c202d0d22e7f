using System;
using Nevron.Dom;
using Nevron.Diagram.Filters;

namespace Nevron.Diagram.DataStructures
{
	/// <summary>
	/// A graph in which every vertex but the root has one parent.
	/// </summary>
	public class NTree : NGraph
	{
		public NTreeVertex Root
		{
			get { return m_Root; }
		}
		public bool ContainsShape(NShape shape)
		{
			return GetPartFromShape(shape) != null;
		}
		/// <summary>
		/// The tree of the shapes reached from the shape along the connectors' direction, rooted
		/// at the shape; null when the shape is no graph vertex.
		/// </summary>
		public static NTree FromShape(NShape shape)
		{
			if(!NFilters.GraphVertex.Filter(shape))
				return null;
			NGraph graph = NGraph.FromShapes(new NNodeList(new NShape[] { shape }))[0];
			return graph.CreateTree((NGraphVertex)graph.GetPartFromShape(shape), false);
		}

		internal NTreeVertex Attach(NShape shape, NTreeVertex parent, NShape edgeShape)
		{
			NTreeVertex vertex = new NTreeVertex(shape);
			AddVertex(vertex);
			if(parent != null)
			{
				parent.m_Children.Add(vertex);
				AddEdge(new NGraphEdge(edgeShape, parent, vertex));
			}
			return vertex;
		}

		internal NTreeVertex m_Root;
	}
}
