using System;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// An operation that denotes a change in an element's state
	/// </summary>
	public class NElementStateChangeOperation : NOperation
	{
		#region Constructors
		public NElementStateChangeOperation( string description,
											INElement element,
											string hint )
			: base( description )
		{
			// The element is looked up again by this id on every replay.
			m_elementUniqueId = element.UniqueId;
			m_sHint = hint;

			// record the whole element structure
			m_bIsStateChange = true;

			// no specific fields
			m_fieldNames = null;
			// In whole-state mode the field arrays stay null, and Execute branches on
			// m_bIsStateChange.
			m_fieldValueCopies = null;

			// clone the entire element structure
			m_elementCopy = (element.Clone() as INElement);
		}

		public NElementStateChangeOperation( string description,
			INElement element, string[] fields, string hint )
			: base( description )
		{
			m_elementUniqueId = element.UniqueId;
			m_sHint = hint;

			// record only some of the fileds
			m_bIsStateChange = false;

			// no whole element structure
			m_elementCopy = null;

			// clone the init the arrays
			m_fieldNames = (string[])fields.Clone();
			// A null fields array throws here; an empty array records nothing.
			m_fieldValueCopies = new object[m_fieldNames.Length];

			// clone the specified fields		
			for( int i = 0; i < m_fieldNames.Length; i++)
			{
				// Values are copied in the same order as m_fieldNames, and Execute relies on that
				// pairing by index.
				m_fieldValueCopies[i] = NReflector.GetFieldValueCopy( element, m_fieldNames[i] );
			}
		}
		#endregion

        #region Public Properties
		/// <summary>
		/// The element unique id.
		/// </summary>
		public System.Guid ElementUniqueId{ get{ return m_elementUniqueId; } }
		public string Hint{ get{ return m_sHint; } }
		/// <summary>
		/// A boolean specifing whether this element state change operation involves replacing the whole element state.
		/// </summary>
		public bool StateChange{ get{ return m_bIsStateChange; } }
		/// <summary>
		/// An object that will replace the state of the specified element.
		/// </summary>
		public object ElementCopy{ get{ return m_elementCopy; } }
		/// <summary>
		/// An array of names of field that will be replaced on execution.
		/// </summary>
		public string[] FieldNames{ get{ return m_fieldNames; } }
		/// <summary>
		/// An array of objects that will replace the value of the field specified by the FieldName property from
		/// the second specified element.
		/// </summary>
		public object[] FieldValuesCopies{ get{ return m_fieldValueCopies; } }
        #endregion

		#region Public Overrides
		/// <summary>
		/// Replaces the state of the specified element, or specific fields.
		/// </summary>
		/// <param name="service">The history service that requests the execution of this operation.</param>
		public override void Execute( NElementHistoryService service )
		{  
            if (service == null)
                throw new ArgumentNullException("service");
            
            // resolve element
			INElement element = service.GetElementFromUniqueId( m_elementUniqueId );
			if(element == null)
				throw new InvalidOperationException("Failed to resolve element");

			// Elements can take part optionally, and get hint-tagged notifications before and
			// after their state is replaced.
			INHistoryCallback historyCallback = element as INHistoryCallback;

			// begin state replacing 
			if ( historyCallback != null )
				historyCallback.OnStateChangingFromHistory( m_sHint );
			
			// replace element state
			if ( m_bIsStateChange )	
			{
				// The current state is snapshotted before it is overwritten, so the next Execute
				// can swap it back.
				object tempElement = element.Clone();

				// replace the element state 
                NReflector.DeepCopyFields(m_elementCopy, element, null, Nevron.Utility.EReferenceCopyMode.CloneSameObject, Nevron.Utility.FF.AllNonPublic);
				
				// set the element as the new element copy
				m_elementCopy = tempElement;
			}
			// replace fields value
			else
			{
				// replace specific fields
				for ( int i=0; i < m_fieldNames.Length; i++ )
					m_fieldValueCopies[i] = NReflector.ReplaceFieldValue( element, m_fieldNames[i], m_fieldValueCopies[i] ) ;
			}

			// notify state is changed for the element
			if ( historyCallback != null )
				historyCallback.OnStateChangedFromHistory( m_sHint );
		}
		#endregion

		#region Fields
		internal System.Guid m_elementUniqueId;
		internal string m_sHint;
		internal bool m_bIsStateChange;
		internal object m_elementCopy;
		internal object[] m_fieldValueCopies;
		internal string[] m_fieldNames;
		#endregion
	}
}
