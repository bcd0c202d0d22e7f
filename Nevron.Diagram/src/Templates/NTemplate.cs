using System;

namespace Nevron.Diagram.Templates
{
	/// <summary>
	/// Base of the objects that build a group of shapes in a document.
	/// </summary>
	[Serializable]
	public abstract class NTemplate
	{
		public abstract NTransactionResult Create(NDrawingDocument document);
	}
}
