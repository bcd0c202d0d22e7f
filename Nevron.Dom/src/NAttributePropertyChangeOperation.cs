using System;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// Operation describing a change of a single attribute property.
	/// </summary>
	public class NAttributePropertyChangeOperation : NOperation
	{
		#region Constructors and Destructor

		public NAttributePropertyChangeOperation(string description, INElement element, string attributeName, string propertyName)
			: base(description)
		{
			this.m_ElementUniqueId = element.UniqueId;
			this.m_AttributeName = attributeName;

			this.m_PropertyName = propertyName;

			// Save the old property value
			object attribute = element.GetAttributeByName(attributeName);
			// The old value is captured at construction, so the operation must be created before
			// the property changes.
			this.m_PropertyValueCopy = NReflector.GetPropertyValueCopy(attribute, propertyName);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Performs the operation by setting the old attribute property value and 
		/// saving the new property value.
		/// </summary>
		/// <param name="service">The service in which context this operation is performed.</param>
		public override void Execute(NElementHistoryService service)
		{			
			if(service == null)
				throw new ArgumentNullException ("service");
		
			INElement element = service.GetElementFromUniqueId(this.m_ElementUniqueId);
			
			if(element == null)
				throw new InvalidOperationException ("Failed to resolve element");

			object attribute = element.GetAttributeByName(this.m_AttributeName);
			if(attribute == null)
				throw new InvalidOperationException ("Failed to resolve element attribute");

			// Change to the saved property value and save the new one
			this.m_PropertyValueCopy = NReflector.ReplacePropertyValue(attribute, this.m_PropertyName, this.m_PropertyValueCopy);
		}

		#endregion

		#region Public Properties

		public Guid ElementUniqueId
		{
			get
			{
				return this.m_ElementUniqueId;
			}
		}
		public string AttributeName
		{
			get
			{
				return this.m_AttributeName;
			}
		}
		public string PropertyName
		{
			get
			{
				return this.m_PropertyName;
			}
		}
		public object PropertyValueCopy
		{
			get
			{
				return this.m_PropertyValueCopy;
			}
		}

		#endregion

		#region Fields

		internal Guid m_ElementUniqueId;
		internal string m_AttributeName;

		internal string m_PropertyName;
		internal object m_PropertyValueCopy;

		#endregion
	}
}
