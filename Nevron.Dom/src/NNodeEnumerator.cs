using System;
using System.Collections;
using Nevron.Utility;

namespace Nevron.Dom
{
	#region NNodeEnumerator
	/// <summary>
	/// Represents an enumerator that enumerates the children of an INNodeContainer.
	/// </summary>
	public class NNodeEnumerator : IEnumerator
	{
		#region Internal members
		internal INNodeContainer		m_Container;
		internal INNode					m_CurrentNode;
		internal int					m_CurrentIndex;
		internal int					m_ChildCount;
		internal INFilter				m_Filter;
		#endregion
		#region Construction
		public NNodeEnumerator(INNodeContainer container)
		{
			Initialize(container, null);
		}
		public NNodeEnumerator(INNodeContainer container, INFilter filter)
		{
			Initialize(container, filter);
		}
		#endregion
		#region Public Methods
		#region IEnumerator Members
		/// <summary>
		/// Move to the next item in the enumeration.
		/// </summary>
		public bool MoveNext()
		{
			// no next element
			if(m_CurrentIndex >= m_ChildCount - 1)
			{
				m_CurrentNode = null;
				m_CurrentIndex = m_ChildCount;
				return false;
			}
			
			// move to the next element
			m_CurrentIndex++;
			m_CurrentNode =  m_Container.GetChildAt(m_CurrentIndex);

			// filter if necessary
			if(m_Filter == null)
				return true;

			// filter element
			while(!m_Filter.Filter(m_CurrentNode))
			{
				// if no element
				if(m_CurrentIndex >= m_ChildCount-1)
				{
					m_CurrentNode = null;
					m_CurrentIndex = m_ChildCount;
					return false;
				}

				// move to the next element
				m_CurrentIndex++;
				m_CurrentNode =  m_Container.GetChildAt(m_CurrentIndex);
			}
			return true;
		}

		/// <summary>
		/// Resets the enumerator.
		/// </summary>
		public void Reset()
		{
			m_CurrentNode = null;
			m_CurrentIndex = -1;
		}
		#endregion
		#endregion
		#region IEnumerator Members

		public Object Current
		{
			get
			{
				if(m_CurrentNode != null)
					return m_CurrentNode;

				// Index -1 marks the state before the first MoveNext. Any other index with no
				// current node means the enumeration has ended.
				if(m_CurrentIndex == -1)
					throw (new System.InvalidOperationException("Enum Not Started"));

				throw (new System.InvalidOperationException("Enum Ended"));
			}
		}
		#endregion
		#region Private
		private void Initialize(INNodeContainer container, INFilter filter)
		{
			if(container == null)
				throw new ArgumentNullException("container");
			m_Container		= container;
			// The count comes from ChildrenCount(null) and does not apply the filter. Filtering
			// happens only while moving.
			m_ChildCount	= container.ChildrenCount(null);
			m_Filter		= filter;

			m_CurrentNode	= null;
			m_CurrentIndex	= -1;
		}
		#endregion
	}
	#endregion
}
