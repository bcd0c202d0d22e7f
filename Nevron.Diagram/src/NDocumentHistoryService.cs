using System;
using Nevron.Dom;

namespace Nevron.Diagram
{
	/// <summary>
	/// The history of a document: operations find their elements, and the document, by unique id.
	/// </summary>
	public class NDocumentHistoryService : NElementHistoryService
	{
		public NDocumentHistoryService(NDocument document)
		{
			m_Document = document;
		}
		public override INElement GetElementFromUniqueId(Guid uid)
		{
			return m_Document.GetElementFromUniqueId(uid);
		}

		internal NDocument m_Document;
	}
}
