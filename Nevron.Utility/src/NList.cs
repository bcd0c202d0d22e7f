/*
 * Keeps items in order in a protected ArrayList that subclasses fill; this base offers indexing,
 * removal, clearing, copying and enumeration.
 */
using System;
using System.Collections;

namespace Nevron.Utility
{
	/// <summary>
	/// Base of the typed lists: an ICollection over an ArrayList.
	/// </summary>
	public class NList : ICollection, ICloneable
	{
		public NList()
		{
			m_Data = new ArrayList();
		}

		public int Count
		{
			get { return m_Data.Count; }
		}
		public object this[int index]
		{
			get { return m_Data[index]; }
			set { m_Data[index] = value; }
		}
		public bool IsSynchronized
		{
			// Reports no synchronization; callers lock SyncRoot, the inner list's root.
			get { return false; }
		}
		public object SyncRoot
		{
			get { return m_Data.SyncRoot; }
		}

		public void RemoveAt(int index)
		{
			m_Data.RemoveAt(index);
		}
		public void Clear()
		{
			m_Data.Clear();
		}
		public void CopyTo(Array array, int index)
		{
			m_Data.CopyTo(array, index);
		}
		public IEnumerator GetEnumerator()
		{
			return m_Data.GetEnumerator();
		}
		/// <summary>
		/// Yields a plain NList, not the caller's subclass, and shares the same item objects rather
		/// than cloning them.
		/// </summary>
		public virtual object Clone()
		{
			NList list = new NList();
			list.m_Data.AddRange(m_Data);
			return list;
		}

		protected ArrayList m_Data;
	}
}
