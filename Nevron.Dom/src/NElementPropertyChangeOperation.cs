using System;
using System.Windows.Forms;
using System.Xml;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// An operation that denotes change in an element's property
	/// </summary>
	public class NElementPropertyChangeOperation : NOperation
	{
		#region Constructors
		public NElementPropertyChangeOperation( string description,
												INElement element,
												string propertyName )
			: base( description )
		{
			// Only the Guid is stored, and the element is resolved through the service on replay,
			// so the operation survives the element being replaced by a clone.
			m_elementUniqueId = element.UniqueId;
			m_propertyName = propertyName;
			// A copy of the value before the change, taken when the operation is recorded.
			m_propertyValueCopy = NReflector.GetPropertyValueCopy( element, propertyName );
		}
		#endregion

        #region Public Properties
		/// <summary>
		/// The element unique id.
		/// </summary>
		public System.Guid ElementUniqueId{ get{ return m_elementUniqueId; } }
		/// <summary>
		/// The name of the property to be changed on execution.
		/// </summary>
		public string PropertyName{ get{ return m_propertyName; } }
		/// <summary>
		/// The object that will replace the current value of the PropertyName of the specified element.
		/// </summary>
		public object PropertyValueCopy{ get{ return m_propertyValueCopy; } }
        #endregion

		#region Public Overrides
		/// <summary>
		/// Replaces the current PropertyValueCopy with the current property value copy of the specified element.
		/// </summary>
		/// <param name="service">The history service that requests the execution of this operation.</param>
		public override void Execute( NElementHistoryService service )
		{  
            if (service == null)
                throw new ArgumentNullException("service");

			// resolve
			INElement element = service.GetElementFromUniqueId( m_elementUniqueId );
			// An element that cannot be found stops the replay; under Undo or Redo this triggers a
			// service Restart.
			if(element == null)
				throw new InvalidOperationException("Failed to resolve element");

			// replace the property value copu with the new one, pass the new value to 
            // the current old value
			m_propertyValueCopy = NReflector.ReplacePropertyValue(element, m_propertyName, m_propertyValueCopy);
		}
		#endregion

		#region Fields
		internal System.Guid m_elementUniqueId;
		internal string m_propertyName;
		internal object m_propertyValueCopy;
		#endregion
	}
}
