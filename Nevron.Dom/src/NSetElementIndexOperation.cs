using System;
using System.Windows.Forms;
using System.Xml;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// An operation that denotes the setting of an element's index in an element container.
	/// </summary>
	public class NSetElementIndexOperation : NOperation
	{
		#region Construction
		public NSetElementIndexOperation(
									string description, 
									INElementContainer container,
									INElement element, 
									int newIndex )
			: base( description )
		{
			m_uidElement = element.UniqueId;
			m_uidContainer = container.UniqueId;
			// The old index is taken when the operation is built, before the reorder is applied.
			m_iCurElementIndex = container.IndexOfChild( element );
			m_iNewElementIndex = newIndex;
		}
		#endregion

        #region Public Properties
		/// <summary>
		/// The container unique id.
		/// </summary>
		public System.Guid ContainerUniqueId{ get{ return m_uidContainer; } }
		/// <summary>
		/// The element unique id.
		/// </summary>
		public System.Guid ElementUniqueId{ get{ return m_uidElement; } }
		/// <summary>
		/// The index of the element to be re-indexed.
		/// </summary>
		public int CurElementIndex{ get{ return m_iCurElementIndex; } }
		/// <summary>
		/// The new index of the element to be re-indexed.
		/// </summary>
		public int NewElementIndex{ get{ return m_iNewElementIndex; } }
        #endregion

		#region Public Overrides
		/// <summary>
		/// Resets the index of the specified element, to the value it had before it was set for the first time.
		/// </summary>
		/// <param name="service">The history service that requests the execution of this operation.</param>
		public override void Undo( NElementHistoryService service )
		{
            if (service == null)
                throw new ArgumentNullException("service");
            
			// resolve
			INElementContainer container = service.GetElementFromUniqueId( m_uidContainer ) as INElementContainer;
			if (container == null)
				throw new InvalidOperationException("Failed to resolve container");
			// The child is looked up by id within the container, because its index changes between
			// undo and redo.
			INElement element = container.GetChildFromUniqueId( m_uidElement );
			if (element == null)
				throw new InvalidOperationException("Failed to resolve element");

			// undo
			container.SetChildIndex( element, m_iCurElementIndex );
		}
		/// <summary>
		/// Sets the specified element to the specified new index.
		/// </summary>
		/// <param name="service">The history service that requests the execution of this operation.</param>
		public override void Redo( NElementHistoryService service )
		{
            if (service == null)
                throw new ArgumentNullException("service");
            
			// resolve
			INElementContainer container = service.GetElementFromUniqueId( m_uidContainer ) as INElementContainer;
			if (container == null)
				throw new InvalidOperationException("Failed to resolve container");
			INElement element = container.GetChildFromUniqueId( m_uidElement );
			if (element == null)
				throw new InvalidOperationException("Failed to resolve element");

			// redo
			container.SetChildIndex( element, m_iNewElementIndex );
		}
		#endregion

		#region Fields
		internal System.Guid m_uidContainer;
		internal System.Guid m_uidElement;
		internal int m_iCurElementIndex;
		internal int m_iNewElementIndex;
		#endregion
	}
}
