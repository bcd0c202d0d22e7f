using System;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// Operation that describes an action that must be performed for an element's attribute.
	/// </summary>
	public class NAttributeActionOperation : NOperation
	{
		#region Constructors and Destructor

		public NAttributeActionOperation(string description, INElement element, string attributeName)
			: base(description)
		{
			// Only the element's unique id is kept, so Execute works after the element instance is
			// replaced, as long as the service can resolve the id.
			this.m_ElementUniqueId = element.UniqueId;
			this.m_AttributeName = attributeName;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Performs the operation by calling INHistoryCallback.OnHistoryAction on the attribute.
		/// </summary>
		/// <param name="service">The service in which context this operation is performed.</param>
		public override void Execute(NElementHistoryService service)
		{
			if(service == null)
				throw new ArgumentNullException ("service");

			INElement element = service.GetElementFromUniqueId(this.m_ElementUniqueId);
			
			if(element == null)
				throw new InvalidOperationException ("Failed to resolve element");

			INAttribute attribute = element.GetAttributeByName(this.m_AttributeName);

			// An element or attribute that cannot be resolved throws instead of being skipped, so
			// an operation fails loudly when its target is gone.
			if(attribute == null)
				throw new InvalidOperationException ("Failed to resolve element attribute");

			// Execute the history callback
			INHistoryCallback callback = attribute as INHistoryCallback;
			// An attribute that does not implement INHistoryCallback is found and then silently
			// ignored.
			if(callback != null)
				callback.OnHistoryAction(this.m_sDescription);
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

		#endregion

		#region Fields

		internal Guid m_ElementUniqueId;
		internal string m_AttributeName;

		#endregion
	}
}
