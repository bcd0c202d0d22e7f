/*
 * Keeps one delegate per integer key in a hashtable. Adding to a key that is already used combines
 * the delegates into a multicast chain, and removing the last one drops the key, so IsEmpty
 * reports whether any handler remains.
 */
using System;
using System.Collections;

namespace Nevron.Dom
{
	/// <summary>
	/// Provides delegate storage.
	/// </summary>
	public class NDelegateStorage
	{
	#region Constructors
		public NDelegateStorage()
		{
			m_Delegates = new Hashtable();
		}
		#endregion
		
	#region Public Methods
		public virtual Delegate GetDelegate(int key)
		{
			// Returns null for a key that has never been added.
			return m_Delegates[key] as Delegate;
		}		
		public virtual bool Contains(int key)
		{
			return m_Delegates.Contains(key);
		}
		public virtual void Clear()
		{
			m_Delegates.Clear();
		}
		public virtual void AddDelegate(int key, Delegate delegateToAdd)
		{
			if (delegateToAdd == null)
				throw new ArgumentNullException("delegateToAdd");

			if (!m_Delegates.ContainsKey(key))
			{
				m_Delegates.Add(key, delegateToAdd);
				return;
			}

			// A key present with a null or non-delegate value is simply overwritten.
			Delegate e = m_Delegates[key] as Delegate;
			if (e == null)
			{
				m_Delegates[key] = delegateToAdd;
				return;
			}

			// For example, adding A and then B under key 5 stores the combination A+B.
			m_Delegates[key] = Delegate.Combine(e, delegateToAdd);
		}
		public virtual void RemoveDelegate(int key, Delegate delegateToRemove)
		{
			if (delegateToRemove == null)
				throw new ArgumentNullException("delegateToRemove");

			if (!m_Delegates.ContainsKey(key))
				return;

			Delegate e = m_Delegates[key] as Delegate;
			if (e != null)
				e = Delegate.Remove(e, delegateToRemove);

			// Continuing the example, removing A leaves B under key 5, and removing B then yields
			// null, so key 5 is deleted.
			if (e == null)
			{
				m_Delegates.Remove(key);
				return;
			}

			m_Delegates[key] = e;
		}
		public virtual bool IsEmpty()
		{
			return m_Delegates.Count == 0;
		}
		#endregion

	#region Fields
		private Hashtable m_Delegates;
		#endregion
	}
}
