/*
 * Addresses a named attribute of a document element by the element's id and the attribute's full
 * name. It converts that pair to and from the string "type;elementId;name", built with
 * NIdentifier.Delimiter. FindInDocument resolves the element id through the document and then
 * looks the name up on the element as an attribute container.
 */
using System;

using Nevron.Utility;

namespace Nevron.Dom
{
	#region NElementAttributeIdentifier
	/// <summary>
	/// Identifies an attribute by element id and full attribute name, serialized as
	/// "type;elementId;attributeFullName".
	/// </summary>
	public class NElementAttributeIdentifier : NIdentifier
	{
		#region Constructors

		#region NElementAttributeIdentifier()
		public NElementAttributeIdentifier()
		{
		}
		#endregion

		#region NElementAttributeIdentifier(int elementId, string attributeFullName)
		public NElementAttributeIdentifier(int elementId, string attributeFullName)
		{
			this.m_ElementId        = elementId;
			this.m_AttributeFullName = attributeFullName;
		}
		#endregion

		#region NElementAttributeIdentifier(string s)
		public NElementAttributeIdentifier(string s)
		{
			string[] tokens = s.Split(NIdentifier.Delimiter);

			// Only a three-token string sets the fields; any other count leaves the id at zero and
			// the name null, and then ToString throws on the null name.
			if(tokens.Length == 3)
			{
				this.m_ElementId			= int.Parse(tokens[1]);
				this.m_AttributeFullName	= tokens[2];
			}
		}
		#endregion
	
		#endregion

		#region Overrides
		#region Type
		public override IdentifierType Type
		{
			get
			{
				return IdentifierType.Attribute;
			}
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			return (((int)this.Type).ToString() + NIdentifier.Delimiter + 
				this.m_ElementId.ToString() + NIdentifier.Delimiter + 
				this.m_AttributeFullName.ToString());
		}
		#endregion

		#region FindInDocument
		public override object FindInDocument(INDocument document)
		{
			INElement element = document.GetElementFromId(this.m_ElementId);
			
			if(element == null)
				return null;

			// This is a direct cast, so an element that is found but is not an
			// INAttributeContainer throws InvalidCastException instead of returning null.
			return ((INAttributeContainer)element).GetAttributeByName(this.m_AttributeFullName);
		}
		#endregion
		#endregion

		#region Fields
		/// <summary>
		/// Protected, unlike the name field, so derived identifiers can read the element id.
		/// </summary>
		protected int m_ElementId;

		private string m_AttributeFullName;
		#endregion
	}
	#endregion
}
