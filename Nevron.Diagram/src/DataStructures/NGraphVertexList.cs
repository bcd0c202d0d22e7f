/*
 * Typed list of graph vertices stored in NList's m_Data.
 */
using System;
using Nevron.Utility;

namespace Nevron.Diagram.DataStructures
{
	/// <summary>
	/// A list of graph vertices.
	/// </summary>
	public class NGraphVertexList : NList
	{
		public new NGraphVertex this[int index]
		{
			get { return (NGraphVertex)m_Data[index]; }
			set { m_Data[index] = value; }
		}
		public int Add(NGraphVertex vertex)
		{
			return m_Data.Add(vertex);
		}
		/// <summary>
		/// Contains is checked first, so a vertex already present is not added again; unlike Add,
		/// no index is returned.
		/// </summary>
		public void AddNoDuplicates(NGraphVertex vertex)
		{
			if(!m_Data.Contains(vertex))
				m_Data.Add(vertex);
		}
	}
}
