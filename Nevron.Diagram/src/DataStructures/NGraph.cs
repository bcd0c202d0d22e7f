using System;
using System.Collections;
using Nevron.Dom;
using Nevron.Diagram.Filters;

namespace Nevron.Diagram.DataStructures
{
	/// <summary>
	/// A directed graph over the shapes of a document: 2D shapes are the vertices, connectors
	/// glued at both ends the edges (from FromShape to ToShape).
	/// </summary>
	public class NGraph
	{
		public NGraph()
		{
			m_Vertices = new NGraphVertexList();
			m_Edges = new ArrayList();
			m_Parts = new Hashtable();
		}

		#region Properties
		public NGraphVertexList Vertices
		{
			get { return m_Vertices; }
		}
		public NGraphEdge[] Edges
		{
			get { return (NGraphEdge[])m_Edges.ToArray(typeof(NGraphEdge)); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// The vertex or the edge that stands for the shape, null when the shape is not in the graph.
		/// </summary>
		public NGraphPart GetPartFromShape(NShape shape)
		{
			return shape == null ? null : m_Parts[shape] as NGraphPart;
		}
		/// <summary>
		/// A spanning tree rooted at the first vertex without incoming edges (the first vertex
		/// when every vertex has one): the vertices reached along the edges' direction first,
		/// breadth first, then the rest against it. Null for an empty graph.
		/// </summary>
		public NTree CreateTopoligicalOrderTree()
		{
			if(m_Vertices.Count == 0)
				return null;
			NGraphVertex root = m_Vertices[0];
			for(int i = 0; i < m_Vertices.Count; i++)
			{
				if(m_Vertices[i].m_IncomingEdges.Count == 0)
				{
					root = m_Vertices[i];
					break;
				}
			}
			return CreateTree(root, true);
		}
		/// <summary>
		/// One graph per connected component of the graph vertices among the nodes (NFilters.
		/// GraphVertex); a component also holds the shapes it reaches that were not passed.
		/// </summary>
		public static NGraph[] FromShapes(NNodeList nodes)
		{
			ArrayList graphs = new ArrayList();
			Hashtable visited = new Hashtable();
			Hashtable connectorMaps = new Hashtable();

			foreach(object node in nodes)
			{
				NShape shape = node as NShape;
				if(!NFilters.GraphVertex.Filter(shape) || visited.Contains(shape))
					continue;

				Hashtable connectors = GetConnectorMap(shape.Document, connectorMaps);
				NGraph graph = new NGraph();
				Queue queue = new Queue();
				graph.AddVertex(new NGraphVertex(shape));
				visited[shape] = graph;
				queue.Enqueue(shape);

				while(queue.Count > 0)
				{
					ArrayList list = connectors[queue.Dequeue()] as ArrayList;
					if(list == null)
						continue;
					foreach(NLineShape connector in list)
					{
						if(graph.m_Parts.Contains(connector))
							continue;
						NShape from = connector.FromShape, to = connector.ToShape;
						foreach(NShape end in new NShape[] { from, to })
						{
							if(graph.m_Parts.Contains(end))
								continue;
							graph.AddVertex(new NGraphVertex(end));
							visited[end] = graph;
							queue.Enqueue(end);
						}
						graph.AddEdge(new NGraphEdge(connector, (NGraphVertex)graph.m_Parts[from], (NGraphVertex)graph.m_Parts[to]));
					}
				}
				graphs.Add(graph);
			}
			return (NGraph[])graphs.ToArray(typeof(NGraph));
		}
		#endregion

		#region Implementation
		internal void AddVertex(NGraphVertex vertex)
		{
			m_Vertices.Add(vertex);
			m_Parts[vertex.Shape] = vertex;
		}
		internal void AddEdge(NGraphEdge edge)
		{
			m_Edges.Add(edge);
			m_Parts[edge.Shape] = edge;
		}
		/// <summary>
		/// The tree of the vertices reached from the root along the edges, breadth first; with
		/// spanning, the vertices reached against the edges' direction too.
		/// </summary>
		internal NTree CreateTree(NGraphVertex root, bool spanning)
		{
			NTree tree = new NTree();
			Hashtable map = new Hashtable();
			ArrayList order = new ArrayList();
			tree.m_Root = tree.Attach(root.Shape, null, null);
			map[root] = tree.m_Root;
			order.Add(root);

			for(int pass = 0; pass < (spanning ? 2 : 1); pass++)
			{
				for(int i = 0; i < order.Count; i++)
				{
					NGraphVertex vertex = (NGraphVertex)order[i];
					NTreeVertex parent = (NTreeVertex)map[vertex];
					ArrayList edges = new ArrayList(vertex.m_OutgoingEdges);
					if(pass == 1)
						edges.AddRange(vertex.m_IncomingEdges);
					foreach(NGraphEdge edge in edges)
					{
						NGraphVertex other = edge.FromVertex == vertex ? edge.ToVertex : edge.FromVertex;
						if(map.Contains(other))
							continue;
						map[other] = tree.Attach(other.Shape, parent, edge.Shape);
						order.Add(other);
					}
				}
			}
			return tree;
		}
		/// <summary>
		/// For each shape of the document, the connectors glued at both ends with it at one end.
		/// </summary>
		private static Hashtable GetConnectorMap(NDocument document, Hashtable connectorMaps)
		{
			Hashtable map = connectorMaps[document] as Hashtable;
			if(map != null)
				return map;
			map = new Hashtable();
			connectorMaps[document] = map;
			foreach(object node in document.Descendants(null, -1))
			{
				NLineShape connector = node as NLineShape;
				if(connector == null)
					continue;
				NShape from = connector.FromShape, to = connector.ToShape;
				if(from == null || to == null || from == to || !NFilters.GraphVertex.Filter(from) || !NFilters.GraphVertex.Filter(to))
					continue;
				foreach(NShape end in new NShape[] { from, to })
				{
					if(!map.Contains(end))
						map[end] = new ArrayList();
					((ArrayList)map[end]).Add(connector);
				}
			}
			return map;
		}
		#endregion

		#region Fields
		internal NGraphVertexList m_Vertices;
		internal ArrayList m_Edges;
		internal Hashtable m_Parts;
		#endregion
	}
}
