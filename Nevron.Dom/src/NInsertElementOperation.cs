using System;
using System.Windows.Forms;
using System.Xml;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// An operation that denotes insertion of an element into the child collection of an element composite.s
	/// </summary>
	public class NInsertElementOperation : NOperation
	{
		#region Constructors
		public NInsertElementOperation( string description,
										INElementComposite composite,
										INElement element,
										int index )
			: base( description )
		{
			m_uidComposite = composite.UniqueId;
			// A clone is stored, so the live inserted element can change without affecting the
			// history.
			m_insertedElementCopy = (INElement) element.Clone();
			m_iInsertedElementIndex = index;
		}
		#endregion

        #region Public Properties
		/// <summary>
		/// The composite unique id.
		/// </summary>
		public System.Guid CompositeUniqueId{ get{ return m_uidComposite; } }
		/// <summary>
		/// The index of the element that is about to be inserted.
		/// </summary>
		public int ElementIndex{ get{ return m_iInsertedElementIndex; } }
		/// <summary>
		/// The element to be inserted.
		/// </summary>
		public INElement ElementCopy{ get{ return m_insertedElementCopy; } }
        #endregion

		#region Public Overrides
		/// <summary>
		/// Removes an element that was previously inserted by a call to this operation's Execute method.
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
			composite.RemoveChildAt( m_iInsertedElementIndex );
		}
		/// <summary>
		/// Inserts the stored child element to the specified collection at the specified location.
		/// </summary>
		/// <param name="service">History service that requests the execution of this operation.</param>
		public override void Redo( NElementHistoryService service )
		{
            if (service == null)
                throw new ArgumentNullException("service");
            
			// resolve
			INElementComposite composite = service.GetElementFromUniqueId( m_uidComposite ) as INElementComposite;
			if (composite == null)
				throw new InvalidOperationException("Failed to resolve composite");

			// redo
			composite.InsertChild( m_iInsertedElementIndex, (INElement) m_insertedElementCopy.Clone() );
		}
		#endregion

		#region Fields
		internal System.Guid m_uidComposite;
		internal int m_iInsertedElementIndex;
		internal INElement m_insertedElementCopy;
		#endregion
	}
}
