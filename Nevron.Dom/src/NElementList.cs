/*
 * A typed list of INElement objects stored in the data inherited from NList. Range operations
 * check every item before changing the list, filtering builds new lists, and the duplicate-free
 * adds compare against the current contents.
 */
using System;
using System.Collections;
using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// Represents a strongly typed collection of INElement objects
	/// </summary>
	public class NElementList : NList
	{
	#region Constructors & Destructors
		public NElementList()
		{
		}

		public NElementList(ArrayList array)
		{
			this.AddRange(array);
		}
		public NElementList(ICollection collection)
		{
			this.AddRange(collection);
		}
		#endregion

	#region Public Methods
		public int Add(INElement value)
		{
			return m_Data.Add(value);
		}
		public void AddRange(INElement[] value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			m_Data.AddRange(value);
		}
		public void AddRange(NElementList value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			m_Data.AddRange(value.m_Data);
		}
		public void AddRange(ICollection value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
		
			// Every item is type-checked before any is added, so a single bad item throws and
			// leaves the list unchanged.
			foreach (object o in value)
			{
				if (!(o is INElement))
					throw new Exception("All elements of the specified collection must implement the INElement interface");
			}

			m_Data.AddRange(value);
		}
		public bool Contains(INElement value)
		{
			return m_Data.Contains(value);
		}
		public void CopyTo(INElement[] array, int index)
		{
			m_Data.CopyTo(array, index);
		}
		public int IndexOf(INElement value)
		{
			return m_Data.IndexOf(value);
		}
		public void Insert(int index, INElement value)
		{
			m_Data.Insert(index, value);
		}

		public void Remove(INElement value)
		{
			m_Data.Remove(value);
		}

		public NElementList Filter(INFilter filter)
		{
			// A null filter keeps every item.
			if (filter == null)
				return new NElementList(this);

			NElementList list = new NElementList();
			int count = m_Data.Count;
			for (int i = 0; i < count; i++)
			{
				object obj = m_Data[i];
				// Items are kept in their original order when the filter accepts them.
				if (filter.Filter(obj))
					list.m_Data.Add(obj);
			}

			return list;
		}
		public int FilterCount(INFilter filter)
		{
			if (filter == null)
				return m_Data.Count;

			int count = 0;
			// The loop runs backwards, but the count is the same in either order.
			for (int i = m_Data.Count - 1; i >= 0; i--)
			{
				if (filter.Filter(m_Data[i]))
					count++;
			}

			return count;
		}

		public int AddNoDuplicates(INNode value)
		{
			// Returns -1 instead of an index when the value is already present.
			if (m_Data.Contains(value))
				return -1; 

			return m_Data.Add(value);
		}
		public void AddRangeNoDuplicates(ICollection value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			foreach (object o in value)
			{
				if (!(o is INNode))
					throw new Exception("All elements of the specified collection must implement the INNode interface");
			}

			System.Collections.IEnumerator e = value.GetEnumerator();

			// The check for duplicates runs after each add, so repeats inside the argument are
			// also skipped. For example, the list [A] with the argument [A, B, B] becomes [A, B].
			e.Reset(); 

			while (e.MoveNext())
			{
				object o = e.Current;
				if (!m_Data.Contains(o))
				{
					m_Data.Add(o);
				}
			}
		}
		public void Sort(IComparer comparer)
		{
			m_Data.Sort(comparer);
		}
		public Array ToArray(Type type)
		{
			return m_Data.ToArray(type);
		}
		public void RemoveRange(ICollection value)
		{
			if (value == null)
				return;

			// Each item in the argument removes at most one matching entry, and a null argument is
			// ignored.
			foreach (object o in value)
				m_Data.Remove(o);
		}
		public bool IntersectsWith(ICollection value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			
			System.Collections.IEnumerator e = value.GetEnumerator();

			while (e.MoveNext())
			{
				// Stops at the first item of the argument that is already in this list.
				if(m_Data.Contains(e.Current))
					return true;
			}

			return false;
		}

		public override object Clone()
		{
			NElementList list = new NElementList();

			// The new list holds the same element objects; the elements themselves are not cloned.
			list.m_Data.AddRange(m_Data);

			return list;
		}

		#endregion
		
	#region Public Properties
		public new INElement this[int index]
		{
			get
			{
				return (INElement)m_Data[index];
			}
			set
			{
				m_Data[index] = value;
			}
		}
		#endregion
	}
}
