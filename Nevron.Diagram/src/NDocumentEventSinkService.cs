using System;
using Nevron.Dom;

namespace Nevron.Diagram
{
	/// <summary>
	/// Broadcasts the node events of a document's elements.
	/// </summary>
	public class NDocumentEventSinkService : NNodeEventSinkService
	{
	}
}
