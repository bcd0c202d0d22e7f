/*
 * Holds attributes in the list storage inherited from NList and exposes typed wrappers that cast
 * items back to INAttribute on read. Add, Insert and the indexer setter store whatever they are
 * given, null included, while the range methods throw on a null collection.
 */
using System;
using System.Collections;
using Nevron.Utility;

namespace Nevron.Dom
{
	public class NAttributeList : NList
	{
	#region Constructors & Destructors
		public NAttributeList()
		{
		}
		public NAttributeList(INAttribute attribute)
		{
			// This constructor stores the attribute without any null check.
			m_Data.Add(attribute); 
		}
		public NAttributeList(ArrayList array)
		{
			// An ArrayList binds to the ICollection overload, so every item is type-checked before
			// anything is stored.
			this.AddRange(array);
		}
		public NAttributeList(ICollection collection)
		{
			this.AddRange(collection);
		}
		#endregion

	#region Public Methods
		/// <summary>
		/// Returns -1 instead of an index when the value is null, so the caller can tell that
		/// nothing was added.
		/// </summary>
		public int AddNoNull(INAttribute value)
		{
			if(value == null)
				return -1; 

			return m_Data.Add(value);
		}
		public int Add(INAttribute value)
		{
			return m_Data.Add(value);
		}
		public void AddRange(INAttribute[] value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			m_Data.AddRange(value);
		}
		public void AddRange(NAttributeList value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// Copies the other list's storage directly, without the per-item check done by the
			// ICollection overload.
			m_Data.AddRange(value.m_Data);
		}
		public void AddRange(ICollection value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			foreach (object o in value)
			{
				// Every item is checked before any is added, so a bad collection leaves the list
				// unchanged.
				if (!(o is INAttribute))
					throw new Exception("All elements of the specified collection must be of type INAttribute");
			}

			m_Data.AddRange(value);
		}
		public bool Contains(INAttribute value)
		{
			return m_Data.Contains(value);
		}
		public void CopyTo(INAttribute[] array, int index)
		{
			m_Data.CopyTo(array, index);
		}
		public int IndexOf(INAttribute value)
		{
			return m_Data.IndexOf(value);
		}
		public void Insert(int index, INAttribute value)
		{
			m_Data.Insert(index, value);
		}
		public void Remove(INAttribute value)
		{
			m_Data.Remove(value);
		}
		/// <summary>
		/// Shallow copy: the clone shares the same attribute instances.
		/// </summary>
		public override object Clone()
		{
			NAttributeList result = new NAttributeList(); 

			result.m_Data.AddRange(m_Data);

			return result; 
		}

		#endregion
		
	#region Public Properties
		public new INAttribute this[int index]
		{
			get
			{
				// A null entry comes back as null, since casting null does not throw.
				return (INAttribute)m_Data[index];
			}
			set
			{
				m_Data[index] = value;
			}
		}
		#endregion
	}
}
