using System.Collections;
using Nevron.Utility;

namespace Nevron.Dom
{
	#region NNodeTreeAttributeEnumerator
	/// <summary>
	/// Represents an enumerator that enumerates all attributes in an INNodeContainer and its descendants.
	/// </summary>
	public class NNodeTreeAttributeEnumerator : IEnumerator
	{
		#region Construction
		public NNodeTreeAttributeEnumerator(INNodeContainer container, TreeTraversalOrder order)
		{
			Initialize(container, null, -1, order, null, -1);
		}
		public NNodeTreeAttributeEnumerator(INNodeContainer container, INFilter	nodeFilter, int nodeDepth, TreeTraversalOrder order)
		{
			Initialize(container, nodeFilter, nodeDepth, order, null, -1);
		}
		public NNodeTreeAttributeEnumerator(INNodeContainer container, INFilter		nodeFilter, 
			int					nodeDepth, 
			TreeTraversalOrder	order, 
			INFilter			attributeFilter, 
			int					attributeDepth)
		{
			Initialize(container, nodeFilter, nodeDepth, order, attributeFilter, attributeDepth);
		}
		#endregion
		#region IEnumerator Members
		#region Public Properties

		public object Current
		{
			get
			{
				return m_AttributeEnumerator.Current;
			}
		}
		#endregion
		public void Reset()
		{
			m_NodeEnumerator.Reset();
			m_AttributeEnumerator		= null;
			m_CurrentEnumerator			= -1;
			m_IndexedAttributeEnumerators			= null;
		}
		public bool MoveNext()
		{
			// move within the current enumerator
			if(m_AttributeEnumerator != null && m_AttributeEnumerator.MoveNext())
				return true;
			// move within the array of enumerators
			if(UpdateCurrentFromEnumeratorArray())
				return true;
			// get the next attribute container
			if(UpdateCurrentFromNodeEnumerator())
				return true;

			return false;
		}
		#endregion
		#region Private
		#region Construction
		private void Initialize(INNodeContainer container, INFilter nodeFilter, int nodeDepth, TreeTraversalOrder order, INFilter	attributeFilter, int	attributeDepth)
		{
			// create the node enumerator
			m_NodeEnumerator = new NNodeTreeEnumerator(container, nodeFilter, nodeDepth, order);
			m_AttributeFilter = attributeFilter;
			m_AttributeDepth = attributeDepth;

			Reset();
		}
		#endregion
		#region Implementation
		/// <summary>
		/// Updates the current enumerator from the m_IndexedAttributeEnumerators collection.
		/// Returns if the current enumerator was updated.
		/// </summary>
		/// <returns></returns>
		private bool UpdateCurrentFromEnumeratorArray()
		{
			if(m_IndexedAttributeEnumerators == null)
				return false;
			// Enumerators that are empty from the start are skipped. Once all are used up, the
			// array is cleared so the next call moves on to another node.
			while(++m_CurrentEnumerator < m_IndexedAttributeEnumerators.Length)
			{
				IEnumerator	enumerator = m_IndexedAttributeEnumerators[m_CurrentEnumerator];
				if(enumerator.MoveNext())
				{
					m_AttributeEnumerator = enumerator;
					return true;
				}
			}
			// Reset the numerators array
			m_IndexedAttributeEnumerators = null;
			m_CurrentEnumerator = -1;

			return false;
		}
		/// <summary>
		/// Updates the current enumerator from the node enumerator. Returns if the current enumerator was updated.
		/// </summary>
		/// <returns></returns>
		private bool UpdateCurrentFromNodeEnumerator()
		{
			while(m_NodeEnumerator.MoveNext())
			{
				// The node is tested against both interfaces, because a node can implement either
				// or both. Nodes with neither are skipped.
				INAttributeContainer attributeContainer = m_NodeEnumerator.Current as INAttributeContainer;
				INIndexedAttributeContainer indexedContainer = m_NodeEnumerator.Current as INIndexedAttributeContainer;

				if(attributeContainer == null && indexedContainer == null)
					continue;
		
				m_CurrentEnumerator = -1;
				if(attributeContainer != null && indexedContainer != null)
				{
					m_IndexedAttributeEnumerators = new IEnumerator[] 
					{
						new NAttributeContainerEnumerator(attributeContainer, m_AttributeFilter, m_AttributeDepth), 
						new NIndexedAttributeContainerEnumerator(indexedContainer, m_AttributeFilter, m_AttributeDepth)
					};
				}
				else if(attributeContainer != null)
					m_IndexedAttributeEnumerators = new IEnumerator[] 
					{
						new NAttributeContainerEnumerator(attributeContainer, m_AttributeFilter, m_AttributeDepth)
					};
				else
					m_IndexedAttributeEnumerators = new IEnumerator[] 
					{
						new NIndexedAttributeContainerEnumerator(indexedContainer, m_AttributeFilter, m_AttributeDepth)
					};
				// if there are elements in the enumerator array - update the current enumerator
				if(UpdateCurrentFromEnumeratorArray())
					return true;
			}
			return false;
		}
		#endregion
		#region Private Members
		private NNodeTreeEnumerator		m_NodeEnumerator;
		private INFilter				m_AttributeFilter;
		private int						m_AttributeDepth;
		private IEnumerator				m_AttributeEnumerator;
		private int						m_CurrentEnumerator;
		private IEnumerator[]			m_IndexedAttributeEnumerators;
		#endregion
		#endregion
	}
	#endregion
}
