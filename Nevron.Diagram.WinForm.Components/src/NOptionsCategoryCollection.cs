/*
 * Keeps an ordered, typed list of options categories on top of CollectionBase, and rejects any
 * item that is not an NOptionsCategory with an ArgumentException. Update passes one store-or-load
 * flag to every category in list order, so a caller can read or apply all categories with a single
 * call.
 */
using System;

namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// A collection of NOptionsCategory objects.
	/// </summary>
	public class NOptionsCategoryCollection : System.Collections.CollectionBase
	{
		#region Constructors

		public NOptionsCategoryCollection() : base()
		{
		}

		#endregion
 
		#region Properties
		public NOptionsCategory this[int index]
		{
			get
			{
				return (NOptionsCategory)List[index];
			}
			set
			{
				List[index] = value;
			}
		}
		#endregion

		#region Methods

		public int Add(NOptionsCategory category)
		{
			return List.Add(category);
		}

		public int IndexOf(NOptionsCategory category)
		{
			return List.IndexOf(category);
		}

		public void Insert(int index, NOptionsCategory category)
		{
			List.Insert(index, category);
		}

		public void Remove(NOptionsCategory category)
		{
			List.Remove(category);
		}

		public bool Contains(NOptionsCategory category)
		{
			return List.Contains(category);
		}

		/// <summary>
		/// The insert, remove and set hooks and OnValidate all apply the same type check. A null
		/// item also fails it, because IsInstanceOfType returns false for null.
		/// </summary>
		protected override void OnInsert(int index, object obj)
		{
			if (!typeof(NOptionsCategory).IsInstanceOfType(obj))
			{
				throw new ArgumentException("obj must be of type NOptionsCategory.", "obj");
			}
		}

		protected override void OnRemove(int index, object obj)
		{
			if (!typeof(NOptionsCategory).IsInstanceOfType(obj))
			{
				throw new ArgumentException("obj must be of type NOptionsCategory.", "obj");
			}
		}

		protected override void OnSet(int index, object oldobj, object newobj)
		{
			if (!typeof(NOptionsCategory).IsInstanceOfType(newobj))
			{
				throw new ArgumentException("newobj must be of type NOptionsCategory.", "newobj");
			}
		}

		protected override void OnValidate(object obj)
		{
			if (!typeof(NOptionsCategory).IsInstanceOfType(obj))
			{
				throw new ArgumentException("obj must be of type NOptionsCategory.", "obj");
			}
		}

		/// <summary>
		/// Walks the list by index through the typed indexer, so each call reaches that category's
		/// own Update override. An empty collection does nothing.
		/// </summary>
		public void Update(bool store)
		{
			for (int i = 0; i < Count; i++)
			{
				this[i].Update(store);
			}
		}

		#endregion
	}
}
