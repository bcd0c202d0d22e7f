using System;

namespace Nevron.Dom
{
	#region NElementIndex
	/// <summary>
	/// Maps element ids and unique ids to elements and hands out numeric ids, reusing the lowest
	/// freed id first.
	/// </summary>
	public class NElementIndex
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public NElementIndex()
		{
			this.m_IdIndex			= new System.Collections.Hashtable();
			this.m_UniqueIdIndex	= new System.Collections.Hashtable();
			this.m_NextAvailableId	= 0;
		}
		#endregion

		#region Public methods

		#region GetElementFromId
		/// <summary>
		/// Gets the element with the specified id
		/// </summary>
		/// <param name="id">Specified element id</param>
		/// <returns>The element with the specified id if one exists, null otherwise</returns>
		public virtual INElement GetElementFromId(int id)
		{
			return this.m_IdIndex[id] as INElement;
		}
		#endregion

		#region GetElementFromUniqueId
		/// <summary>
		/// Gets the element with the specified unique id
		/// </summary>
		/// <param name="uid">Unique id of the element to get</param>
		/// <returns>The element with the specified unique id if one exists, null otherwise</returns>
		public virtual INElement GetElementFromUniqueId(System.Guid uid)
		{
			return this.m_UniqueIdIndex[uid] as INElement;
		}
		#endregion

		#region RegisterElement
		/// <summary>
		/// Registers the element (and its descendants if the element is a composite) with
		/// the indexes
		/// </summary>
		public virtual void RegisterElement(INElement element)
		{
			// Error Checking
			if(element == null)
				throw new System.ArgumentNullException("element");

			// Collect all element in one list including the root
			NElementList allElements = new NElementList();

			allElements.Add(element);

			INElementContainer elementContainer = element as INElementContainer;

			if(elementContainer != null)
				allElements.AddRange(elementContainer.Descendants(null, -1));

			// Check that all elements have valid unique id
			int count = allElements.Count;
			for(int i = 0; i < count; i++)
			{
				element = allElements[i];

				// Every unique id is checked before any element is indexed, so an invalid subtree
				// changes nothing.
				if(element.UniqueId.Equals(System.Guid.Empty))
					throw new Exception("The element or one of its descendants has an invalid unique id");
			}
            
			// Register element in the index		   
			for(int i = 0; i < count; i++)
			{
				element = allElements[i];
			
				// Existing ids are discarded; each element, root first then descendants, gets the
				// next free number.
				int			id			= this.QueryNextAvailableId();
				System.Guid uid			= element.UniqueId;

				this.m_IdIndex[id]		= element;
				this.m_UniqueIdIndex[uid]	= element;

				element.Id	 = id;
			}
		}
		#endregion

		#region UnregisterElement
		/// <summary>
		/// Removes the element from the index
		/// </summary>
		public virtual void UnregisterElement(INElement element)
		{
			// Error Checking
			if(element == null)
				throw new System.ArgumentNullException("element");

			// Collect all element in one list including the root
			NElementList allElements = new NElementList();
			
			allElements.Add(element);

			INElementContainer elementContainer = element as INElementContainer;

			if(elementContainer != null)
				allElements.AddRange(elementContainer.Descendants(null, -1));

			
			int count = allElements.Count;
			// Remove the elements from the index		   
			for(int i = 0; i < count; i++)
			{
				element = allElements[i];

				int			   id  = element.Id;
				System.Guid uid = element.UniqueId;

				// Remove
				this.m_IdIndex.Remove(id);
				this.m_UniqueIdIndex.Remove(uid);

				// -1 marks the element as unregistered, and Rebuild rejects elements carrying it.
				element.Id	 = -1;

				// Lowering the search start lets freed ids be reused; after freeing 3 with ids 0
				// to 5 taken, the next id is 3.
				if(id != -1 && this.m_NextAvailableId > id)
					this.m_NextAvailableId = id;
			}
		}
		#endregion

		#region ContainsId
		/// <summary>
		/// Indicates whether an element with the specified id exists
		/// </summary>
		public virtual bool ContainsElementWithId(int id)
		{
			return this.m_IdIndex.ContainsKey(id);
		}
		#endregion

		#region ContainsUniqueId
		/// <summary>
		/// Indicates whether an element with the specified unique id exists
		/// </summary>
		public virtual bool ContainsElementWithUniqueId(System.Guid uid)
		{
			return this.m_UniqueIdIndex.ContainsKey(uid);
		}
		#endregion

		#region NextAvailableId
		/// <summary>
		/// Gets the next available id
		/// </summary>
		public virtual int QueryNextAvailableId()
		{
			int id = this.m_NextAvailableId;

			// Skips ids already in use; with {0,1,3} taken and a start of 0 this returns 2 and
			// sets the next start to 3.
			while(this.m_IdIndex.ContainsKey(id))
				id++;

			this.m_NextAvailableId = id + 1;

			return id;
		}
		#endregion

		#region Clear
		/// <summary>
		/// Clears the index
		/// </summary>
		public virtual void Clear()
		{
			// m_NextAvailableId is not reset here, so numbering resumes from its last value.
			this.m_IdIndex.Clear();
			this.m_UniqueIdIndex.Clear();
		}
		#endregion

		#region Rebuild
		public virtual void Rebuild(INElement element)
		{
			// Error Checking
			if(element == null)
				throw new System.ArgumentNullException("element");

			// Collect all element in one list including the root
			NElementList allElements = new NElementList();

			allElements.Add(element);

			INElementContainer elementContainer = element as INElementContainer;

			if(elementContainer != null)
				allElements.AddRange(elementContainer.Descendants(null, -1));

			// Check that all elements have valid unique id
			int count = allElements.Count;
			for(int i = 0; i < count; i++)
			{
				element = allElements[i];

				if(element.UniqueId.Equals(System.Guid.Empty))
					throw new Exception("The element or one of its descendants has an invalid unique id");

				// Rebuild keeps the ids the elements already carry, so every element must have
				// one.
				if(element.Id == -1)
					throw new Exception("The element or one of its descendants has an invalid id");
			}
            
			// clear index		   
			this.m_IdIndex.Clear();
			this.m_UniqueIdIndex.Clear();

			// Register element in the index		   
			for(int i = 0; i < count; i++)
			{
				element = allElements[i];
			
				int			id			 = element.Id;
				System.Guid uid			 = element.UniqueId;

				this.m_IdIndex[id]		 = element;
				this.m_UniqueIdIndex[uid]	 = element;
			}

			// Reset next available id;
			this.m_NextAvailableId = 0;

			// The search start goes to the lowest gap; with ids {0,1,4} it becomes 2.
			while(this.m_IdIndex.ContainsKey(this.m_NextAvailableId))
				this.m_NextAvailableId++;
		}
		#endregion
		#endregion

		#region Properties

		#region IdIndex		
		/// <summary>
		/// Gets a hashtable, which can be used to index element by id (Element ids are used as keys)
		/// </summary>
		public System.Collections.Hashtable IdIndex
		{
			get
			{
				return this.m_IdIndex;
			}
		}
		#endregion

		#region UniqueIdIndex		
		/// <summary>
		/// Gets a hashtable, which can be used to index element by unique id (Element unique ids are used as keys)
		/// </summary>
		public System.Collections.Hashtable UniqueIdIndex
		{
			get
			{
				return this.m_UniqueIdIndex;
			}
		}
		#endregion

		#endregion

		#region Internal fields
		internal System.Collections.Hashtable m_IdIndex;

		internal	System.Collections.Hashtable	m_UniqueIdIndex;
		internal	int								m_NextAvailableId;
		#endregion
	}
	#endregion
}
