using System;

namespace Nevron.UI
{
	/// <summary>
	/// The theme class, part and state of an element, from which its style and renderer are looked up.
	/// </summary>
	[Serializable]
	public class NPartStateInfo
	{
		internal int m_ClassId;
		internal int m_PartId;
		internal int m_StateId;

		public NPartStateInfo()
		{
		}

		public NPartStateInfo(int classId, int partId, int stateId)
		{
			m_ClassId = classId;
			m_PartId = partId;
			m_StateId = stateId;
		}

		public int ClassId { get { return m_ClassId; } set { m_ClassId = value; } }
		public int PartId { get { return m_PartId; } set { m_PartId = value; } }
		public int StateId { get { return m_StateId; } set { m_StateId = value; } }
	}
}
