/*
 * Wraps a numeric element id so that the ToString output can be fed back to the string
 * constructor, and FindInDocument resolves it through the document's id lookup.
 */
using System;

using Nevron.Utility;

namespace Nevron.Dom
{
	#region NElementIdentifier
	/// <summary>
	/// Identifies an element by its numeric id, serialized as "type;elementId".
	/// </summary>
	public class NElementIdentifier : NIdentifier
	{
		#region Constructors

		#region NElementIdentifier()
		public NElementIdentifier()
		{
		}
		#endregion

		#region NElementIdentifier(int elementId)
		public NElementIdentifier(int elementId)
		{
			this.m_ElementId = elementId;
		}
		#endregion

		#region NElementIdentifier(string s)
		public NElementIdentifier(string s)
		{
			string[] tokens = s.Split(NIdentifier.Delimiter);

			// Any token count other than two leaves the id at zero.
			if(tokens.Length == 2)
			{
				// The leading type token is not checked, and a non-numeric id makes int.Parse
				// throw; "type;7" gives id 7.
				this.m_ElementId = int.Parse(tokens[1]);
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
				return IdentifierType.Element;
			}
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			return (((int)this.Type).ToString() + NIdentifier.Delimiter + 
				this.m_ElementId.ToString());
		}
		#endregion

		#region FindInDocument
		public override object FindInDocument(INDocument document)
		{
			// Unlike the atom and attribute identifiers, no cast or null check follows; whatever
			// the document returns for the id is passed on.
			return document.GetElementFromId(this.m_ElementId);
		}
		#endregion
		#endregion

		#region Fields
		/// <summary>
		/// Stays zero unless set, so the parameterless constructor and an unparsed string both name
		/// element 0.
		/// </summary>
		protected int m_ElementId;
		#endregion
	}
	#endregion
}
