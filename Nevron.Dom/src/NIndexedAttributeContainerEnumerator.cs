using System;
using System.Collections;
using Nevron.Utility;

namespace Nevron.Dom
{
	#region NIndexedAttributeContainerEnumerator
	/// <summary>
	/// Represents enumerator that enumerates all attributes in and under an indexed attribute container.
	/// </summary>
	public class NIndexedAttributeContainerEnumerator : IEnumerator
	{
		#region Construction
		public NIndexedAttributeContainerEnumerator(INIndexedAttributeContainer container,
			Nevron.Utility.INFilter	attributeFilter,
			int						attributeDepth)
		{
			m_Container = container;
			m_AttributeFilter = attributeFilter;
			m_AttributeDepth = attributeDepth;

			Reset();
		}
		#endregion
		#region Public Properties
		#region IEnumerator Members

		/// <summary>
		/// Retrieves the current element.
		/// </summary>
		public Object Current
		{
			get
			{
				return m_Attribute;
			}
		}
		#endregion
		#endregion
		#region IEnumerator Members

		/// <summary>
		/// Reset the enumerator to the beginning.
		/// </summary>
		public void Reset()
		{
			m_OuterIndex	 = -1;
			m_InnerIndex	 = -1;
			m_Attributes	 = null;
			m_ChildEnumerator = null;
		}
		/// <summary>
		/// Move to the next element in the enumeration.
		/// </summary>
		public bool MoveNext()
		{
			if(m_Attributes != null)
				if(UpdateCurrent())
					return true;

			// move 
			while(++m_OuterIndex < m_Container.GetAttributesCount())
			{
				m_InnerIndex	 = -1;
				m_Attributes	 = m_Container.GetAttributesAt(m_OuterIndex);
				if(UpdateCurrent())
					return true;
			}
			return false;
		}
		#endregion
		#region Private
		/// <summary>
		/// A nested attribute container is expanded in place through a child enumerator, so its
		/// attributes come out before the next sibling. The child is cleared once it is used up, so
		/// the next call goes back to the flat list.
		/// </summary>
		private bool UpdateCurrent()
		{
			// if there is a container - advance within the container
			if(m_ChildEnumerator != null)
			{
				if(m_ChildEnumerator.MoveNext())
				{
					m_Attribute = m_ChildEnumerator.Current;
					return true;
				}
				else
					m_ChildEnumerator = null;
			}

			int		attributesCount = m_Attributes.Count;
			while(++m_InnerIndex < attributesCount)
			{
				INAttribute attribute =m_Attributes[m_InnerIndex];
				// Filtered-out attributes are skipped along with their descendants, because they
				// are never expanded.
				if(m_AttributeFilter != null && !m_AttributeFilter.Filter(attribute))
					continue;
				
				INAttributeContainer childContainer = attribute as INAttributeContainer;
				if(childContainer == null)
				{
					m_Attribute = attribute;
					return true;
				}
				
				// if there is a descendant indexed tree - pass this to the enumerator
				m_ChildEnumerator = new NAttributeContainerEnumerator(childContainer, m_AttributeFilter, m_AttributeDepth);

				// if the child enumerator has any element update current and return
				if(m_ChildEnumerator.MoveNext())
				{
					m_Attribute = m_ChildEnumerator.Current;
					return true;
				}
				else
					m_ChildEnumerator = null;
			}
			return false;
		}
		private INIndexedAttributeContainer	m_Container;
		private int					m_OuterIndex;
		private object				m_Attribute;
		private NAttributeContainerEnumerator m_ChildEnumerator;
		private int					m_InnerIndex;
		private NAttributeList	m_Attributes;
		private int							m_AttributeDepth;
		private Nevron.Utility.INFilter	m_AttributeFilter;
		#endregion
	}
	#endregion
}
