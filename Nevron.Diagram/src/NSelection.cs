using System;
using Nevron.Dom;

namespace Nevron.Diagram
{
	/// <summary>
	/// The nodes selected in a view, in selection order; the anchor is the first or the last one.
	/// </summary>
	public class NSelection
	{
		public NSelection(NView view)
		{
			m_View = view;
			m_Nodes = new NNodeList();
			m_Mode = DiagramSelectionMode.Multiple;
			m_AnchorMode = SelectionAnchorMode.FirstSelected;
		}

		public DiagramSelectionMode Mode
		{
			get { return m_Mode; }
			set
			{
				m_Mode = value;
				if(m_Mode == DiagramSelectionMode.Single)
				{
					while(m_Nodes.Count > 1)
						m_Nodes.RemoveAt(m_Nodes.Count - 1);
				}
			}
		}
		public SelectionAnchorMode AnchorMode
		{
			get { return m_AnchorMode; }
			set { m_AnchorMode = value; }
		}
		public NNodeList Nodes
		{
			get { return m_Nodes; }
		}
		public INNode AnchorNode
		{
			get
			{
				if(m_Nodes.Count == 0)
					return null;
				return (INNode)m_Nodes[m_AnchorMode == SelectionAnchorMode.FirstSelected ? 0 : m_Nodes.Count - 1];
			}
		}
		/// <summary>
		/// Batch operations on the selected nodes.
		/// </summary>
		public NBatchLayout BatchLayout
		{
			get { return new NBatchLayout(m_View.Document, m_Nodes); }
		}
		/// <summary>
		/// Adds the node to the selection; in Single mode it replaces the selection.
		/// </summary>
		public void Select(INNode node)
		{
			if(m_Mode == DiagramSelectionMode.Single)
				m_Nodes.Clear();
			if(!m_Nodes.Contains(node))
				m_Nodes.Add(node);
		}

		internal NView m_View;
		internal NNodeList m_Nodes;
		internal DiagramSelectionMode m_Mode;
		internal SelectionAnchorMode m_AnchorMode;
	}
}
