using System;
using System.Collections;
using Nevron.Utility;

namespace Nevron.Dom
{
	/// <summary>
	/// The forward attribute iterator iterates all attributes in the attribute hierarchy of the root and all
	/// of its attributes in a forward manner (the root is iterated first, then its first attribute is iterated 
	/// and so on).  
	/// </summary>
	public class NForwardAttributeIterator : INIterator
	{
	#region Constructors
		public NForwardAttributeIterator(object root)
		{
			m_RootObject = root; 

			m_AttributesToProcess = new Stack();
			Reset();
		}
		#endregion
	
	#region Public methods
		public virtual void Reset()
		{
			m_AttributesToProcess.Clear();

			PushObject(m_RootObject); 
		}
		
		/// <summary>
		/// Returns the next attribute, or null once the stack is empty. The root itself is never
		/// returned.
		/// </summary>
		public virtual object MoveNext()
		{
			if (m_AttributesToProcess.Count == 0)
				return null; 
			
			// Children go onto the stack after their parent is popped, so each subtree is finished
			// before the next sibling. Siblings come out in reverse list order.
			object obj = m_AttributesToProcess.Pop();

			//push the new attributes
			INAttributeContainer attributeContainer = obj as INAttributeContainer;
			if (attributeContainer != null)
				AddAttributes(attributeContainer.Attributes);

			//push the new attributes
			INIndexedAttributeContainer indexedAttributeContainer = obj as INIndexedAttributeContainer;
			if (indexedAttributeContainer != null)
			{
				int count = indexedAttributeContainer.GetAttributesCount();
				for (int i = 0 ; i < count; i++)
					AddAttributes(indexedAttributeContainer.GetAttributesAt(i));
			}
				
			return obj;
		}
		
		#endregion

	#region Private methods
		
		protected void PushObject(object obj)
		{
			INAttributeContainer attributeContainer = obj as INAttributeContainer;
			if (attributeContainer != null)
				AddAttributes(attributeContainer.Attributes);

			INIndexedAttributeContainer indexedAttributeContainer = obj as INIndexedAttributeContainer;
			if (indexedAttributeContainer != null)
			{
				int count = indexedAttributeContainer.GetAttributesCount();
				for (int i = 0 ; i < count; i++)
					AddAttributes(indexedAttributeContainer.GetAttributesAt(i));
			}
		}

		/// <summary>
		/// Adds the specified attributes to the attribute stack.
		/// </summary>
		/// <param name="attributes">The attributes to add.</param>
		protected void AddAttributes(NAttributeList attributes)
		{
			if(attributes == null)
				return;

			int count = attributes.Count; 

			for(int i = 0; i < count; i++)
			{
				// Null entries are skipped, so a null return from MoveNext always means the
				// iteration has ended.
				if(attributes[i] != null)
					m_AttributesToProcess.Push(attributes[i]);
			}
		}
		#endregion

	#region Properties
		public object RootObject
		{
			get
			{
				return m_RootObject; 
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				m_RootObject = value; 

				Reset(); 
			}
		}
		#endregion
		
	#region FIELDS
		protected object m_RootObject; 
		protected Stack m_AttributesToProcess;
		#endregion
	}
}
