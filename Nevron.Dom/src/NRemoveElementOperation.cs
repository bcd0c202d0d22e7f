using System;
using System.Windows.Forms;
using System.Xml;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// An operation that denotes removal of an element from the child collection of an element composite.s
	/// </summary>
	public class NRemoveElementOperation : NOperation
	{
		#region Constructors
		public NRemoveElementOperation( string description, 
										INElementComposite composite, 
										INElement element )
			: base( description )
		{
			m_uidComposite = composite.UniqueId;
			m_removedElementCopy = (INElement) element.Clone();
			// The index comes from the element's current position, so the element must still be in
			// the composite when this is built.
			m_iRemovedElementIndex = composite.IndexOfChild(element);
		}
		#endregion

        #region Public Properties
		/// <summary>
		/// The composite unique id.
		/// </summary>
		public System.Guid CompositeUniqueId{ get{ return m_uidComposite; } }
		/// <summary>
		/// The index of the element that has been removed.
		/// </summary>
		public int ElementIndex{ get{ return m_iRemovedElementIndex; } }
		/// <summary>
		/// The removed element.
		/// </summary>
		public INElement ElementCopy{ get{ return m_removedElementCopy; } }
        #endregion

		#region Public Overrides
		/// <summary>
		/// Inserts the stored copy of the element to the index at which it was located when it was removed.
		/// </summary>
		/// <param name="service">The history service that requests the execution of this operation.</param>
		public override void Undo( NElementHistoryService service )
		{
            if (service == null)
                throw new ArgumentNullException("service");
            
			// resolve
			INElementComposite composite = service.GetElementFromUniqueId( m_uidComposite ) as INElementComposite;
			if (composite == null)
				throw new InvalidOperationException("Failed to resolve composite");

			// undo
			composite.InsertChild( m_iRemovedElementIndex, (INElement) m_removedElementCopy.Clone() );
		}
		/// <summary>
		/// Removes the child at the specified index from the child collection of the specified element composite.
		/// </summary>
		/// <param name="service">The history service that requests the execution of this operation.</param>
		public override void Redo( NElementHistoryService service )
		{
            if (service == null)
                throw new ArgumentNullException("service");
            
			// resolve
			INElementComposite composite = service.GetElementFromUniqueId( m_uidComposite ) as INElementComposite;
			if (composite == null)
				throw new InvalidOperationException("Failed to resolve composite");

			// redo
			composite.RemoveChildAt( m_iRemovedElementIndex );
		}
		#endregion

		#region Fields
		internal System.Guid m_uidComposite;
		internal int m_iRemovedElementIndex;
		internal INElement m_removedElementCopy;
		#endregion
	}
}
