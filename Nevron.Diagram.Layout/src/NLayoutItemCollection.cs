#pragma warning disable 1418, 1572, 1571, 1573

namespace Nevron.Diagram.Layout
{
	//////////////////////////////////////////////////////////////////////////////////////////
	// NLayoutItemCollection Class
	//////////////////////////////////////////////////////////////////////////////////////////
	// Class that stores layout items
	public class NLayoutItemCollection:System.Collections.CollectionBase
	{
		#region Constructors and Destructor
		// Dummy constructor
		public NLayoutItemCollection()
		{
		}
		#endregion

		#region Public Methods
		// Gets/sets an item by index
		public NLayoutItem this[int index]
		{
			get
			{
				return (NLayoutItem)base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}			
		// Adds item to the collection 
		public int Add(NLayoutItem item)
		{
			return base.List.Add(item);
		}			
		// Gets the index of an item into the collection
		public int IndexOf(NLayoutItem item)
		{
			return base.List.IndexOf(item);
		}			
		// Inserts a node in the specified index
		public void Insert(int index, NLayoutItem item)
		{
			base.List.Insert(index, item);
		}			
		// Removes the specified item from the collection
		public void Remove(NLayoutItem item)
		{
			base.List.Remove(item);
		}			
		// Determines whether the collection contains the specified item 
		public bool Contains(NLayoutItem item)
		{
			return base.List.Contains(item);
		}
		#endregion

		#region Protected Methods
		// This method gets called when items are inserted in the collection
		protected override void OnInsert(int index, object obj)
		{
			// Each hook rejects any object that is not an NLayoutItem, so the indexer's cast back
			// to NLayoutItem cannot fail for stored entries.
			if (!typeof(NLayoutItem).IsInstanceOfType(obj))
				throw new System.ArgumentException("obj must be of type NLayoutItem.", "obj");
		}	
		// This method gets called when items are removed from the collection
		protected override void OnRemove(int index, object obj)
		{
			if (!typeof(NLayoutItem).IsInstanceOfType(obj))
				throw new System.ArgumentException("obj must be of type NLayoutItem.", "obj");
		}	
		// This method gets called when items are changed in the collection
		protected override void OnSet(int index, object oldobj, object newobj)
		{
			if (!typeof(NLayoutItem).IsInstanceOfType(newobj))
				throw new System.ArgumentException("newobj must be of type NLayoutItem.", "newobj");
		}	
		// This method gets called when items are validated in the collection
		protected override void OnValidate(object obj)
		{
			if (!typeof(NLayoutItem).IsInstanceOfType(obj))
				throw new System.ArgumentException("obj must be of type NLayoutItem.", "obj");
		}			
		#endregion

		#region Public Members
		/// <summary>
		/// Union of the content bounds of all items; the first item seeds the result so the empty
		/// rectangle is never unioned in. With no items, the result is NRectangleF.Empty.
		/// </summary>
		public Nevron.GraphicsCore.NRectangleF ContentBounds
		{
			get
			{
				Nevron.GraphicsCore.NRectangleF contentBounds = Nevron.GraphicsCore.NRectangleF.Empty;

				int nCount = this.Count;

				for (int i = 0; i < nCount; i++)
				{
					if (i == 0)
						contentBounds = this[0].ContentBounds;
					else
						contentBounds = Nevron.GraphicsCore.NRectangleF.Union(contentBounds, this[i].ContentBounds);
				}

				return contentBounds;
			}
		}
		public void UpdateFromDOM()
		{
			int nCount = this.Count;

			for (int i = 0; i < nCount; i++)
			{
				this[i].UpdateFromDOM();
			}
		}
		public void UpdateDOM()
		{
			int nCount = this.Count;

			for (int i = 0; i < nCount; i++)
			{
				this[i].UpdateDOM();
			}
		}
		public void Translate(float x, float y)
		{
			int nCount = this.Count;

			for (int i = 0; i < nCount; i++)
			{
				this[i].Translate(x, y);
			}
		}		
		public void Animate(float percent)
		{
			int nCount = this.Count;

			for (int i = 0; i < nCount; i++)
			{
				this[i].Animate(percent);
			}
		}		
		public void StartAnimation()
		{
			int nCount = this.Count;

			for (int i = 0; i < nCount; i++)
			{
				this[i].StartAnimation();
			}
		}		
		public void EndAnimation()
		{
			int nCount = this.Count;

			for (int i = 0; i < nCount; i++)
			{
				this[i].EndAnimation();
			}
		}	
		/// <summary>
		/// Resets each item's working bounds to its content bounds; the size-mode iterators start
		/// from these values, so this must run before GetMaxItemSize or any layout pass.
		/// </summary>
		public void InitializeItemBounds()
		{
			for (int i = 0; i < this.Count; i++)
			{
				this[i].m_ItemBounds = this[i].ContentBounds;
			}
		}
		/// <summary>
		/// Largest width and largest height taken separately from the working bounds, so the result
		/// need not match any single item. Example: sizes 10x40 and 30x20 give 30x40. With no
		/// items, the result is NSizeF.Empty.
		/// </summary>
		public Nevron.GraphicsCore.NSizeF GetMaxItemSize()
		{
			Nevron.GraphicsCore.NSizeF maxSize = Nevron.GraphicsCore.NSizeF.Empty;

			Nevron.GraphicsCore.NSizeF size;
			int nCount = this.Count;
			for (int i = 0; i < nCount; i++)
			{
				size = this[i].m_ItemBounds.Size;

				if (size.Width > maxSize.Width)
					maxSize.Width = size.Width;
				if (size.Height > maxSize.Height)
					maxSize.Height = size.Height;
			}

			return maxSize;
		}
		#endregion
	}
}
