using System;
using Nevron.Utility;

namespace Nevron.Dom
{
	#region NNodeCompositeImpl
	/// <summary>
	/// Holds child nodes in list order and passes the reference provider to them, so children
	/// resolve services such as the event sink through their parent chain.
	/// </summary>
	[Serializable]
	public class NNodeCompositeImpl : System.Collections.ArrayList, INReferenceHolder, INReferenceProvider
	{
		#region Constructors

		#region NNodeCompositeImpl()		
		/// <summary>
		/// Constructor
		/// </summary>
		public NNodeCompositeImpl() : base()
		{
			this.m_Provider = null;
		}
		#endregion

		#endregion

		#region Methods

		#region Clone
		/// <summary>
		/// Children that are not ICloneable are dropped from the clone rather than shared, and the
		/// clone starts detached with a null provider.
		/// </summary>
		public override object Clone()
		{
			// Find the DefaultConstructor
			System.Reflection.ConstructorInfo ctor		= this.GetType().GetConstructor(Type.EmptyTypes);

			// Error checking
			if(ctor == null)
				throw new Exception("The cloned object must have a default constructor");

			// Create new instance
			NNodeCompositeImpl	 cloned		= ctor.Invoke(null) as NNodeCompositeImpl;
			int					count		= this.Count;

			// Copy elements from original collection to new one by first getting its ICloneable interface then invoking the Clone method of it
			for(int i = 0; i < count; i++)
			{
				ICloneable cloneable = this[i] as ICloneable;

				if(cloneable != null)
				{
					object clonedNode = cloneable.Clone();

					cloned.Add(clonedNode);
				}
			}

			// Update the references
			cloned.UpdateReferences(null);

			return cloned;
		}
		#endregion

		#region ProvideReference
		public virtual object ProvideReference(Type referenceType)
		{
			// Answers with this collection when it matches the requested type, otherwise defers up
			// the provider chain.
			if(referenceType.IsInstanceOfType(this))
				return this;

			if(this.m_Provider != null)
				return this.m_Provider.ProvideReference(referenceType);

			return null;
		}
		#endregion

		#region UpdateReferences
		public virtual void UpdateReferences(INReferenceProvider provider)
		{
			// The event sink is looked up again here so that detaching (null) also stops
			// notifications.
			this.m_Provider = provider;
			
			if(provider != null)
				this.m_EventSinkService = provider.ProvideReference(typeof(NNodeEventSinkService)) as NNodeEventSinkService;
			else
				this.m_EventSinkService = null;

			int count = this.Count;
			for(int i = 0; i < count; i++)
			{
				INReferenceHolder refereceHolder = this[i] as INReferenceHolder;

				if(refereceHolder != null)
					refereceHolder.UpdateReferences(this);
			}
		}
		#endregion

		#region CreateNonSerializedObjects
		public virtual void CreateNonSerializedObjects()
		{
			int count = this.Count;
			for(int i = 0; i < count; i++)
			{
				INReferenceHolder refereceHolder = this[i] as INReferenceHolder;

				if(refereceHolder != null)
					refereceHolder.CreateNonSerializedObjects();
			}
		}
		#endregion

		#region GetReferenceProvider
		public virtual INReferenceProvider GetReferenceProvider()
		{
			return this.m_Provider;
		}
		#endregion

		#region AddChild
		public void AddChild(INNode node)
		{
			this.InsertChild(this.Count, node);
		}
		#endregion

		#region InsertChild
		public void InsertChild(int index, INNode node)
		{
			INNodeComposite nodeComposite = this.OwnerNode as INNodeComposite;
			
			if(nodeComposite != null)
			{
				// The owner node's rule takes precedence over this collection's own CanInsertChild
				// when an owner composite exists.
				if(!nodeComposite.CanInsertChild(index, node))
					throw new InvalidOperationException("The specified node cannot be inserted at index: " + index.ToString());
			}
			else if(!this.CanInsertChild(index, node))
				throw new InvalidOperationException("The specified node cannot be inserted at index: " + index.ToString());

			// The hook runs before the list changes, and an exception from it leaves the list
			// untouched.
			this.OnInserting(index, node);

			this.Insert(index, node);

			INReferenceHolder refHolder = node as INReferenceHolder;

			// The node is attached only after insertion, so during OnInserting it still holds its
			// old references.
			if(refHolder != null)
				refHolder.UpdateReferences(this);

			this.OnInserted(index, node);
		}
		#endregion

		#region CanInsertChild
		public virtual bool CanInsertChild(int index, INNode node)
		{
			if(node == null)
				throw new System.ArgumentNullException("node");

			return true;
		}
		#endregion

		#region RemoveChild
		public void RemoveChild(INNode node)
		{
			int index = this.IndexOf(node);

			// Error checking
			if(index == -1)
				throw new ArgumentException("The specified node is not a child of this composite node", "node");

			this.RemoveChildAt(index);
		}
		#endregion

		#region RemoveChildAt
		public void RemoveChildAt(int index)
		{
			// Error checking
			if(index < 0 || index >= this.Count)
				throw new IndexOutOfRangeException();

			INNode removedNode = (INNode)this[index];

			INNodeComposite nodeComposite = this.OwnerNode as INNodeComposite;
			
			if(nodeComposite != null)
			{
				if(!nodeComposite.CanRemoveChild(removedNode))
					throw new InvalidOperationException("The node at index: " + index.ToString() + " cannot be removed");
			}
			else if(!this.CanRemoveChild(removedNode))
				throw new InvalidOperationException("The node at index: " + index.ToString() + " cannot be removed");

			this.OnRemoving(index, removedNode);

			INReferenceHolder refHolder = removedNode as INReferenceHolder;

			// The node is detached before leaving the list and before OnRemoved fires, so removed
			// handlers see a node with no provider.
			if(refHolder != null)
				refHolder.UpdateReferences(null);

			this.RemoveAt(index);

			this.OnRemoved(index, removedNode);
		}
		#endregion

		#region RemoveAllChildren
		public void RemoveAllChildren()
		{
			if(this.Count == 0)
				return;

			int count = this.Count;
			INNodeComposite nodeComposite = this.OwnerNode as INNodeComposite;
			// Every child is checked first so that a veto throws before anything is removed or any
			// history transaction starts.
			for(int i = 0; i < count; i++)
			{
				INNode childNode = this[i] as INNode;
			
				if(nodeComposite != null)
				{
					if(!nodeComposite.CanRemoveChild(childNode))
						throw new InvalidOperationException("The node at index: " + i.ToString() + " cannot be removed");
				}
				else if(!this.CanRemoveChild(childNode))
					throw new InvalidOperationException("The node at index: " + i.ToString() + " cannot be removed");
			}

			this.OnStartRemoveAll();

			try
			{
				// Removal runs from the end so the remaining indices stay valid.
				for(int i = this.Count - 1; i >= 0; i--)
					this.RemoveChildAt(i);
			}
			catch (Exception)
			{
				// A failure mid-way rolls the transaction back through the hook and is passed on to
				// the caller.
				this.OnAbortRemoveAll();
				throw;
			}
			
			this.OnEndRemoveAll();
		}
		#endregion

		#region CanRemoveChild
		public virtual bool CanRemoveChild(INNode node)
		{
			if(node == null)
				throw new System.ArgumentNullException("node");

			return true;
		}
		#endregion

		#region SetChildIndex
		public int SetChildIndex(INNode node, int index)
		{
			// Check if the node is a child
			if(!this.Contains(node))
				throw new ArgumentException("The specified node is not a child of this container", "node");

			// Error checking
			if(index < 0 || index >= this.Count)
				throw new IndexOutOfRangeException("index");

			// index is the final position after the move; because the node is removed first,
			// moving index 0 to 2 in [A,B,C] gives [B,C,A].
			int oldIndex = this.IndexOf(node);

			// Check if there is anything to change
			if(index == oldIndex)
				return oldIndex;
			
			this.OnIndexChanging(node, oldIndex, index);

			// Move the node
			this.RemoveAt(oldIndex);
			this.Insert(index, node);

			// The new and old indices are passed in the order the parameters are declared, (cur,
			// old).
			this.OnIndexChanged(node, index, oldIndex);

			// Return the old index
			return oldIndex;
		}
		#endregion

		#region ChildrenCount
		public virtual int ChildrenCount(INFilter filter)
		{
			// The easy case
			if(filter == null)
				return this.Count;
			
			int  count		= this.Count;
			int  ret		= 0;
			
			for(int i = 0; i < count; i++)
			{
				if(filter.Filter(this[i]))
					ret++;
			}

			return ret;
		}
		#endregion

		#region Children
		public virtual NNodeList Children(INFilter filter)
		{
			// The easy case
			if(filter == null)
				return new NNodeList(this);

			NNodeList list = new NNodeList();

			int		  count	 = this.Count;
			object	  obj;
			for(int i = 0; i < count; i++)
			{
				obj = this[i];

				if(filter.Filter(obj))
					list.Add(obj as INNode);
			}

			return list;
		}
		#endregion

		#region AccumulateChildren
		public virtual void AccumulateChildren(INFilter filter, NNodeList list)
		{
			// Error Checking
			if(list == null)
				throw new System.ArgumentNullException("list");

			// The easy case
			if(filter == null)
			{
				list.AddRange(this);
				return;
			}
			
			int		  count	 = this.Count;
			object	  obj;
			for(int i = 0; i < count; i++)
			{
				obj = this[i];

				if(filter.Filter(obj))
					list.Add(obj as INNode);
			}
		}
		#endregion

		#region IsDescendant
		/// <summary>
		/// depth 0 searches only direct children, -1 searches without limit, and each positive
		/// level allows one more generation.
		/// </summary>
		public virtual bool IsDescendant(INNode node, int depth)
		{
			// If the node is a first level child then return
			if(this.Contains(node))
				return true;
			
			// We start from the first level of children!
			if(depth == 0)
				return false;
			
			// Decrement depth number when not infinity
			if(depth != -1)
				depth--;
			
			int		 count	 = this.Count;
			INNodeContainer nodeContainer;

			for(int i = 0; i < count; i++)
			{
                nodeContainer = (this[i] as INNodeContainer);

				if(nodeContainer != null && nodeContainer.IsDescendant(node, depth))
					return true;
			}

			return false;
		}
		#endregion

		#region DescendantsCount
		public int DescendantsCount(INFilter filter, int depth)
		{
			// depth 0 counts only direct children; -1 counts every level.
			if(depth == 0)
				return this.ChildrenCount(filter);

			// Decrement depth number when not infinity
			if(depth != -1)
				depth--;

			// Initialize count with the children that pass the filter
			int count = this.ChildrenCount(filter);

			// Add the descendants that pass the filter
			int childCount = this.Count;

			for(int i = 0; i < childCount; i++)
			{
                INNodeContainer nodeContainer = this[i] as INNodeContainer;
				if(nodeContainer != null)
					count += nodeContainer.DescendantsCount(filter, depth);
			}

			return count;
		}
		#endregion

		#region Descendants
		public NNodeList Descendants(INFilter filter, int depth)
		{
			NNodeList list = new NNodeList();

			this.AccumulateDescendants(filter, depth, list);

			return list;
		}
		#endregion

		#region AccumulateDescendants
		public virtual void AccumulateDescendants(INFilter filter, int depth, NNodeList list)
		{
			// Add children of level 0 and break out immediately
			if(depth == 0)
			{
				this.AccumulateChildren(filter, list);
				return;
			}

			// Decrement depth number when not infinity
			if(depth != -1)
				depth--;

			int	count = this.Count;
			INNodeContainer container;

			object obj;
			for(int i = 0; i < count; i++)
			{
				obj = this[i];

				// Each child is added before its own descendants, giving a pre-order list; a null
				// filter accepts everything.
				if(filter == null || filter.Filter(obj))
					list.Add(obj as INNode);

				container = obj as INNodeContainer;
				
				if(container != null)
					container.AccumulateDescendants(filter, depth, list);
			}
		}
		#endregion

		#region GetEnumerator
		public NNodeEnumerator GetEnumerator(INFilter filter)
		{
			INNodeContainer nodeContainer = this.OwnerNode as INNodeContainer;

			if(nodeContainer == null)
				throw new InvalidOperationException("The implementation must be connected to an owner node, which implements the INNodeContainer interface in order to execute this method");

			return new NNodeEnumerator(nodeContainer, filter);
		}
		#endregion

		#region GetFirst
		public INNode GetFirst(INFilter filter)
		{
			// base.Count is the same list count, since Count is not overridden here.
			int count = base.Count;

			if(count == 0)
				return null;

			// The easy case
			if(filter == null)
				return this[0] as INNode;

			object obj;

			for(int i = 0; i < count; i++)
			{
				obj = this[i];

				if(filter.Filter(obj))
					return obj as INNode;
			}

			return null;
		}
		#endregion

		#region GetLast
		public virtual INNode GetLast(INFilter filter)
		{
			int count = base.Count;

			if(count == 0)
				return null;

			// The easy case
			if(filter == null)
				return this[count - 1] as INNode;

			object obj;

			for(int i = count - 1; i >= 0; i--)
			{
				obj = this[i];
			
				if(filter.Filter(obj))
					return obj as INNode;
			}

			return null;
		}
		#endregion
		#endregion

		#region Properties
		#region OwnerNode
		/// <summary>
		/// Gets the node, to which this implementation is connected
		/// </summary>
		public INNode OwnerNode
		{
			// This is non-null only when the provider is itself a node; a plain collection
			// provider leaves it null.
			get
			{
				return this.m_Provider as INNode;
			}
		}
		#endregion

		#region EventSinkService
		/// <summary>
		/// Gets the event sink service from the underlying reference provider,
		/// if any
		/// </summary>
		public NNodeEventSinkService EventSinkService
		{
			get
			{
				return this.m_EventSinkService;
			}
		}
		#endregion
		#endregion

		#region Protected methods
		#region OnInserting
		/// <summary>
		/// Called immediately before a node is inserted
		/// </summary>
		protected virtual void OnInserting(int index, INNode node)
		{
		}
		#endregion

		#region OnInserted
		/// <summary>
		/// Called immediately after a node has been inserted
		/// </summary>
		protected virtual void OnInserted(int index, INNode node)
		{
			// Notifications fire only while attached to a provider that supplies an event sink
			// service.
			if(this.m_EventSinkService != null)
				this.m_EventSinkService.FireNodeInserted(this.OwnerNode, node);
		}
		#endregion

		#region OnRemoving
		/// <summary>
		/// Called immediately before a node is removed
		/// </summary>
		protected virtual void OnRemoving(int index, INNode node)
		{
		}
		#endregion

		#region OnRemoved
		/// <summary>
		/// Called immediately after a node is removed
		/// </summary>
		protected virtual void OnRemoved(int index, INNode node)
		{
			if(this.m_EventSinkService != null)
				this.m_EventSinkService.FireNodeRemoved(this.OwnerNode, node);
		}
		#endregion

		#region OnStartRemoveAll
		/// <summary>
		/// Called immediately before a call to RemoveAllChildren is made
		/// </summary>
		protected virtual void OnStartRemoveAll()
		{
		}
		#endregion

		#region OnEndRemoveAll
		/// <summary>
		/// Called after a RemoveAllChildren has been executed completely
		/// </summary>
		protected virtual void OnEndRemoveAll()
		{
		}
		#endregion

		#region OnAbortRemoveAll
		/// <summary>
		/// Called when a call to RemoveAllChildren fails to complete
		/// </summary>
		protected virtual void OnAbortRemoveAll()
		{
		}
		#endregion

		#region OnIndexChanging
		/// <summary>
		/// Called immediately before the index of a node is changed
		/// </summary>
		protected virtual void OnIndexChanging(INNode node, int curIndex, int newIndex)
		{
		}
		#endregion

		#region OnIndexChanged
		/// <summary>
		/// Called immediately after the index of a node has changed
		/// </summary>
		protected virtual void OnIndexChanged(INNode node, int curIndex, int oldIndex)
		{
			if(this.m_EventSinkService != null)
				this.m_EventSinkService.FireNodeIndexChanged(this.OwnerNode, node);
		}
		#endregion
		#endregion

		#region Fields
		[NonSerialized]
		[NReferenceField]
		protected INReferenceProvider m_Provider;

		[NonSerialized]
		[NReferenceField]
		protected NNodeEventSinkService m_EventSinkService;
		#endregion
	}
	#endregion
}
