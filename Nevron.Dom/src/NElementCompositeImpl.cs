/*
 * Specialises the node child list for document elements. It accepts only INElement children and
 * finds children or deeper descendants by id or by unique id. It also keeps the owning document
 * and its history service in step with every change. UpdateReferences pulls the document and the
 * history service from the reference provider before the base class passes itself on to the
 * children. The insert, remove, reorder and remove-all hooks record history and register or
 * unregister elements, then hand off to the base hooks so the node events still fire. Remove-all
 * is wrapped in one history transaction that is committed on success and rolled back on failure.
 */
using System;
namespace Nevron.Dom
{
	using System.ComponentModel;
	using Nevron.Utility;
	#region NElementCompositeImpl
	[Serializable]
	public class NElementCompositeImpl : NNodeCompositeImpl
	{
		#region Constructors
		public NElementCompositeImpl()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// A null provider means the list is detached, so both references are cleared and later
		/// changes are neither recorded nor registered. The base call comes last, so both fields
		/// are already set when the children are given this list as their provider.
		/// </summary>
		public override void UpdateReferences(INReferenceProvider provider)
		{
			if(provider != null)
			{
				this.m_Document = provider.ProvideReference(typeof(INDocument)) as INDocument;
				this.m_HistoryService = provider.ProvideReference(typeof(NElementHistoryService)) as NElementHistoryService;
			}
			else
			{
				this.m_Document = null;
				this.m_HistoryService = null;
			}

			base.UpdateReferences(provider);
		}
		#endregion

		#region Overrides
		#region CanInsertChild
		/// <summary>
		/// A null node is not an INElement, so it is rejected here with false, before the base
		/// check that would throw ArgumentNullException.
		/// </summary>
		public override bool CanInsertChild(int index, INNode node)
		{
			if(!(node is INElement))
				return false;

			return base.CanInsertChild(index, node);
		}
		#endregion

		#region GetChildFromId
		/// <summary>
		/// A linear scan of the direct children only, which returns the first match or null; it
		/// reads every child as an INElement, which CanInsertChild enforces for nodes added through
		/// InsertChild.
		/// </summary>
		public virtual INElement GetChildFromId(int id)
		{
			int count = this.Count;
			
			for ( int i = 0; i < count; i++)
			{
				INElement element = base[i] as INElement;
				
				if( element.Id == id )  
					return element;
			}
			
			return null;
		}
		#endregion

		#region GetChildFromUniqueId
		public virtual INElement GetChildFromUniqueId(System.Guid uid)
		{
			int count = this.Count;
			
			for ( int i = 0; i < count; i++)
			{
				INElement element = base[i] as INElement;
				
				if( element.UniqueId.Equals(uid) )  
					return element;
			}
			
			return null;
		}
		#endregion		

		#region GetDescendantFromId
		/// <summary>
		/// A depth of 0 searches only the direct children and -1 means no limit. With depth 1,
		/// every child is checked first, and then each child container searches its own children
		/// with depth 0. All direct children are tested before any subtree, so a match at a
		/// shallower level wins over one deeper in an earlier subtree.
		/// </summary>
		public virtual INElement GetDescendantFromId(int id, int depth)
		{
			INElement element = this.GetChildFromId(id);
			
			// The element found in the children,
			// terminate the serach
			if(depth == 0 || element != null)  
				return element;
			
			// Decrement depth number when not infinity
			if(depth != -1)
				depth--;

			int count = this.Count;
			
			for ( int i = 0; i < count; i++)
			{
                INElementContainer collection = this[i] as INElementContainer;
				
				if(collection != null)
				{
					element = collection.GetDescendantFromId(id, depth);

					if(element != null)
						return element;
				}
			}
			
			return null;
		}
		#endregion

		#region GetDescendantFromUniqueId
		/// <summary>
		/// Works the same way as GetDescendantFromId, but compares Guid unique ids.
		/// </summary>
		public virtual INElement GetDescendantFromUniqueId(System.Guid uid, int depth)
		{
			INElement element = this.GetChildFromUniqueId(uid);
			
			// The element found in the children,
			// terminate the search
			if(depth == 0 || element != null)  
				return element;
			
			// Decrement depth number when not infinity
			if(depth != -1)
				depth--;

			int count = this.Count;
			
			for ( int i = 0; i < count; i++)
			{
                INElementContainer collection = this[i] as INElementContainer;
				
				if(collection != null)
				{
					element = collection.GetDescendantFromUniqueId(uid, depth);

					if(element != null)
						return element;
				}
			}
			
			return null;
		}
		#endregion		
		#endregion

		#region Properties

		#region Document
		/// <summary>
		/// Gets the document, to which the underlying element composite implementation is connected
		/// </summary>
		[ Browsable(false) ]
		public INDocument Document
		{
			get
			{
				return this.m_Document;
			}
		}
		#endregion

		#region History
		/// <summary>
		/// Gets the history of the document, to which the object is connected
		/// </summary>
		[ Browsable(false) ]
		public NElementHistoryService HistoryService
		{
			get
			{
				return this.m_HistoryService;
			}
		}
		#endregion

		#endregion
	
		#region Protected methods
		#region OnInserting
		/// <summary>
		/// InsertChild calls this hook before the node enters the list. History is recorded only
		/// when the owner is an INElementComposite, but document registration does not depend on
		/// the owner.
		/// </summary>
		protected override void OnInserting(int index, INNode node)
		{
			INElement element = node as INElement;
			
			if(this.m_HistoryService != null)
			{
				INElementComposite composite = this.OwnerNode as INElementComposite;
				
				if(composite != null)
					this.m_HistoryService.RecordInsertElement(NFR.HistoryOperationInsertElement, 
						composite, element, index);
			}

			if(this.m_Document != null)
				this.m_Document.RegisterElement(element);

			base.OnInserting(index, node);
		}
		#endregion

		#region OnRemoving
		/// <summary>
		/// This runs before the removed node's references are cleared and before it leaves the
		/// list, so the element is still attached while it is recorded and unregistered.
		/// </summary>
		protected override void OnRemoving(int index, INNode node)
		{
			INElement element = node as INElement;
			
			if(this.m_HistoryService != null)
			{
				INElementComposite composite = this.OwnerNode as INElementComposite;

				if(composite != null)
					this.m_HistoryService.RecordRemoveElement(NFR.HistoryOperationRemoveElement, 
						composite, element);
			}

			if(this.m_Document != null)
				this.m_Document.UnregisterElement(element);

			base.OnRemoving(index, node);
		}
		#endregion

		#region OnStartRemoveAll
		/// <summary>
		/// RemoveAllChildren calls this only after every child has passed CanRemoveChild. Each
		/// removal that follows records its own operation inside this transaction, which
		/// OnEndRemoveAll commits and OnAbortRemoveAll rolls back.
		/// </summary>
		protected override void OnStartRemoveAll()
		{
			if(this.m_HistoryService != null)
				this.m_HistoryService.StartTransaction(NFR.HistoryTransactionRemoveAllElements);
				
			base.OnStartRemoveAll();
		}
		#endregion

		#region OnEndRemoveAll
		protected override void OnEndRemoveAll()
		{
			if(this.m_HistoryService != null)
				this.m_HistoryService.Commit();

			base.OnEndRemoveAll();
		}
		#endregion

		#region OnAbortRemoveAll
		protected override void OnAbortRemoveAll()
		{
			if(this.m_HistoryService != null)
				this.m_HistoryService.Rollback();

			base.OnAbortRemoveAll();
		}
		#endregion

		#region OnIndexChanging
		/// <summary>
		/// Unlike insert and remove, recording here needs the owner to be only an
		/// INElementContainer, not an INElementComposite.
		/// </summary>
		protected override void OnIndexChanging(INNode node, int curIndex, int newIndex)
		{
			// Initialize history service
			if(this.m_HistoryService != null)
			{
				INElement element = node as INElement;
				INElementContainer container = this.OwnerNode as INElementContainer;

				// newIndex is the target position.
				if(container != null)
					this.m_HistoryService.RecordSetElementIndex(NFR.HistoryOperationSetElementIndex, container, element, newIndex);
			}

			base.OnIndexChanging(node, curIndex, newIndex);
		}
		#endregion
		#endregion

		#region Fields
		/// <summary>
		/// Not serialized, so it stays null after deserialization until UpdateReferences is called
		/// again with a provider.
		/// </summary>
		[NonSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NReferenceField]
		protected INDocument m_Document;

		/// <summary>
		/// The history service reference (from the reference provider), in which changes are recorded.
		/// </summary>
		[NonSerialized]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NReferenceField]
		protected NElementHistoryService m_HistoryService;
		#endregion
	}
	#endregion
}
