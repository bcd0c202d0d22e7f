using System;
using System.Collections;

namespace Nevron.Diagram.Filters
{
	/// <summary>
	/// Passes the objects that pass all of its filters (all objects when it has none).
	/// </summary>
	[Serializable]
	public class NAndFilter : NFilter
	{
		public NAndFilter()
		{
			m_Filters = new ArrayList();
		}
		public void Add(NFilter filter)
		{
			if(filter == null)
				throw new ArgumentNullException("filter");
			m_Filters.Add(filter);
		}
		public override bool Filter(object obj)
		{
			for(int i = 0; i < m_Filters.Count; i++)
			{
				if(!((NFilter)m_Filters[i]).Filter(obj))
					return false;
			}
			return true;
		}

		internal ArrayList m_Filters;
	}
}
