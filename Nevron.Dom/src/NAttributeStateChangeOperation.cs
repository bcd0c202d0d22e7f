using System;

using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// Operation describing a change of an attribute state.
	/// </summary>
	public class NAttributeStateChangeOperation : NOperation
	{
		#region Constructors and Destructor

		public NAttributeStateChangeOperation(string description, INElement element, string attributeName, string hint)
			: base(description)
		{
			this.m_ElementUniqueId = element.UniqueId;
			this.m_AttributeName = attributeName;

			this.m_Hint = hint;

			this.m_StateChange = true;
			this.m_FieldValuesCopies = null;
			this.m_FieldNames = null;
			
			// Save the attribute state
			object attribute = element.GetAttributeByName(attributeName);
			// Throws if the attribute is not ICloneable or cannot be found. The full-state
			// snapshot must be taken before the attribute changes.
			this.m_AttributeCopy = (attribute as ICloneable).Clone();
		}
		public NAttributeStateChangeOperation(string description, INElement element, string attributeName, string[] fields, string hint)
			: base(description)
		{
			this.m_ElementUniqueId = element.UniqueId;
			this.m_AttributeName = attributeName;

			this.m_Hint = hint;

			this.m_StateChange = false;
			this.m_AttributeCopy = null;
			// The field names are copied, so later changes to the caller's array do not affect
			// this operation.
			this.m_FieldNames = (string[])fields.Clone();
			this.m_FieldValuesCopies = new object[fields.Length];
			
			// Save the field values
			object attribute = element.GetAttributeByName(attributeName);
			for(int i = 0; i < this.m_FieldNames.Length; i++)
			{
				this.m_FieldValuesCopies[i] = NReflector.GetFieldValueCopy(attribute, this.m_FieldNames[i]);
			}
		}

		#endregion

		#region Public Methods

		public override void Execute(NElementHistoryService service)
		{
			if(service == null)
				throw new ArgumentNullException ("service");

			// Find the target element
			INElement element = service.GetElementFromUniqueId(this.m_ElementUniqueId);
			
			if(element == null)
				throw new InvalidOperationException ("Failed to resolve element");

			// Find the correct attribute
			object attribute = element.GetAttributeByName(this.m_AttributeName);
			if(attribute == null)
				throw new InvalidOperationException ("Failed to resolve element attribute");

			// Invoke the state changing method
			INHistoryCallback callback = attribute as INHistoryCallback;
			// OnStateChangingFromHistory and OnStateChangedFromHistory bracket the restore and
			// both receive the same hint.
			if(callback != null)
				callback.OnStateChangingFromHistory(this.m_Hint);

			if(this.m_StateChange)
			{
				// Make a copy of the element state before we change it
				object currentAttributeState = (attribute as ICloneable).Clone();
				
				// Change the element state to the old state
				NReflector.DeepCopyFields(this.m_AttributeCopy, 
									attribute, 
									null, 
									Nevron.Utility.BindingFlags.Instance |
									Nevron.Utility.BindingFlags.Public | 
									Nevron.Utility.BindingFlags.NonPublic | 
									Nevron.Utility.BindingFlags.DeepCopy,
									Nevron.Utility.BindingFlags.NonPublic |
									Nevron.Utility.BindingFlags.Public);

				// Save the state that we entered this method with
				this.m_AttributeCopy = currentAttributeState;
			}
			else
			{
				// Go through all the specified field names
				for(int i = 0; i < this.m_FieldNames.Length; i++)
				{
					string fieldName = this.m_FieldNames[i];

					// Replace the old field value with the saved value
					this.m_FieldValuesCopies[i] = NReflector.ReplaceFieldValue(attribute, fieldName, 
																				this.m_FieldValuesCopies[i]);
				}			
			}

			// Run the state changed method
			if(callback != null)
				callback.OnStateChangedFromHistory(this.m_Hint);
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
		public string Hint
		{
			get
			{
				return this.m_Hint;
			}
		}
		public bool StateChange
		{
			get
			{
				return this.m_StateChange;
			}
		}
		public object AttributeCopy
		{
			get
			{
				return this.m_AttributeCopy;
			}
		}
		public string[] FieldNames
		{
			get
			{
				return this.m_FieldNames;
			}
		}
		public object[] FieldValuesCopies
		{
			get
			{
				return this.m_FieldValuesCopies;
			}
		}

		#endregion

		#region Fields

		internal Guid m_ElementUniqueId;
		internal string m_AttributeName;

		internal string m_Hint;

		internal bool m_StateChange;
		internal object m_AttributeCopy;
		internal string[] m_FieldNames;
		internal object[] m_FieldValuesCopies;

		#endregion
	}
}
