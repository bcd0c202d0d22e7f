/*
 * Addresses one atom inside an atomic element of a document by pairing the element's id with the
 * atom's index, and converts that pair to and from a delimited string. ToString writes the type
 * code, the element id and the atom id, joined by NIdentifier.Delimiter. The string constructor
 * reads the two ids back from tokens 1 and 2 and ignores the leading type token. FindInDocument
 * looks the element id up in the document and then asks that element for the atom at the stored
 * index.
 */
using System;

using Nevron.Utility;

namespace Nevron.Dom
{
	#region NElementAtomIdentifier
	/// <summary>
	/// Identifies an atom as an element id plus an atom index, serialized as
	/// "type;elementId;atomId" using NIdentifier.Delimiter.
	/// </summary>
	public class NElementAtomIdentifier : NIdentifier
	{
		#region Constructors

		#region NElementAtomIdentifier()
		public NElementAtomIdentifier()
		{
		}
		#endregion

		#region NElementAtomIdentifier(int elementId, int atomId)
		public NElementAtomIdentifier(int elementId, int atomId)
		{
			this.m_ElementId = elementId;
			this.m_AtomId    = atomId;
		}
		#endregion

		#region NElementAtomIdentifier(string s)
		/// <summary>
		/// Initializes a new instance of the NElementAtomIdentifier class.
		/// </summary>
		public NElementAtomIdentifier(string s)
		{
			string[] tokens = s.Split(NIdentifier.Delimiter);

			// Input that does not split into exactly three tokens leaves both ids at zero instead
			// of throwing; int.Parse still throws on a non-numeric token.
			if (tokens.Length == 3)
			{
				this.m_ElementId = int.Parse(tokens[1]);
				this.m_AtomId    = int.Parse(tokens[2]);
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
				return IdentifierType.Atom;
			}
		}
		#endregion

		#region ToString
		public override string ToString()
		{
			return (((int)this.Type).ToString() + NIdentifier.Delimiter + 
				this.m_ElementId.ToString() + NIdentifier.Delimiter + 
				this.m_AtomId.ToString());
		}
		#endregion

		#region FindInDocument
		public override object FindInDocument(INDocument document)
		{
			// An element that exists but does not implement INAtomicElement gives null here, the
			// same result as an unknown id.
			INAtomicElement element = document.GetElementFromId(this.m_ElementId) as INAtomicElement;

			if(element == null)
				return null;

			return element.GetAtomAt(this.m_AtomId);
		}
		#endregion
		#endregion

		#region Fields
		private int m_AtomId;
		private int m_ElementId;
		#endregion
	}
	#endregion
}
