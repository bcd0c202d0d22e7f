/*
 * A typed list of NOperation objects stored in the data inherited from NList. It adds type checks
 * to range adds and a typed indexer.
 */
using System;
using System.Collections;
using Nevron.Utility;

namespace Nevron.Dom
{
	public class NOperationList : NList
	{
	#region Constructors & Destructors
		public NOperationList()
		{
		}

		public NOperationList(ArrayList array)
		{
			this.AddRange(array);
		}
		public NOperationList(ICollection collection)
		{
			this.AddRange(collection);
		}
		#endregion

	#region Public Methods
		public int Add(NOperation value)
		{
			return m_Data.Add(value);
		}
		public void AddRange(NOperation[] value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			m_Data.AddRange(value);
		}
		public void AddRange(NOperationList value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			m_Data.AddRange(value.m_Data);
		}
		public void AddRange(ICollection value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// Every item is checked before the add, so a single item of the wrong type throws and
			// leaves the list unchanged.
			foreach (object o in value)
			{
				if (!(o is NOperation))
					throw new Exception("All elements of the specified collection must be of type NOperation");
			}

			m_Data.AddRange(value);
		}
		public bool Contains(NOperation value)
		{
			return m_Data.Contains(value);
		}
		public void CopyTo(NOperation[] array, int index)
		{
			m_Data.CopyTo(array, index);
		}
		public int IndexOf(NOperation value)
		{
			return m_Data.IndexOf(value);
		}
		public void Insert(int index, NOperation value)
		{
			m_Data.Insert(index, value);
		}
		public void Remove(NOperation value)
		{
			m_Data.Remove(value);
		}
		public override object Clone()
		{
			NOperationList list = new NOperationList();

			// The clone holds the same operation objects as this list, not copies of them.
			list.m_Data.AddRange(m_Data);

			return list; 
		}

		#endregion
		
	#region Public Properties
		public new NOperation this[int index]
		{
			get
			{
				return (NOperation)m_Data[index];
			}
			set
			{
				m_Data[index] = value;
			}
		}
		#endregion
	}
}
