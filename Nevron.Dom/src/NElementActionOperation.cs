using System;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// Operation that describes an action that must be performed for an element.
	/// </summary>
	public class NElementActionOperation : NOperation
	{
		#region Constructors and Destructor

		public NElementActionOperation(string description, INElement element)
			: base(description)
		{
			this.m_ElementUniqueId = element.UniqueId;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Performs the operation by calling INHistoryCallback.OnHistoryAction on the element.
		/// </summary>
		/// <param name="service">The service in which context this operation is performed.</param>
		public override void Execute(NElementHistoryService service)
		{
			if(service == null)
				throw new ArgumentNullException ("service");

			INElement element = service.GetElementFromUniqueId(this.m_ElementUniqueId);
			
			if(element == null)
				throw new InvalidOperationException ("Failed to resolve element");

			// An element without INHistoryCallback is resolved and then ignored, so the operation
			// does nothing.
			INHistoryCallback callback = element as INHistoryCallback;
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

		#endregion

		#region Fields

		internal Guid m_ElementUniqueId;

		#endregion
	}
}
