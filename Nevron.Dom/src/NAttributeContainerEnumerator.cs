using System;
using System.Collections;
using Nevron.Utility;

namespace Nevron.Dom
{
	#region NAttributeContainerEnumerator
	/// <summary>
	/// Represents enumerator that enumerates all attributes of a container and its descendant attribute containers.
	/// </summary>
	public class NAttributeContainerEnumerator : IEnumerator
	{
		#region Construction
		/// <summary>
		/// All matching attributes are gathered eagerly when the enumerator is built, so later
		/// changes to the container are not seen.
		/// </summary>
		public NAttributeContainerEnumerator(
			INAttributeContainer container, 
			INFilter		attributeFilter, 
			int				attributeDepth)
		{
			// accumulate the children attributes
			m_Attributes = new NAttributeList();
			NAttributeTree.AccumulateDescendantAttributes(container, attributeFilter, attributeDepth, m_Attributes);
	
			Reset();
		}
		#endregion

		#region IEnumerator Members

		public Object Current
		{
			get
			{
				// Reading before MoveNext or after the end indexes outside the list.
				return m_Attributes[m_Index];
			}
		}
		public void Reset()
		{
			m_Index = -1;
		}
		public bool MoveNext()
		{
			m_Index++;
			return m_Index < m_Attributes.Count;
		}
		#endregion

		#region Private Members
		private NAttributeList m_Attributes;
		private int m_Index;
		#endregion
	}
	#endregion
}
