using System;

namespace Nevron.Diagram
{
	/// <summary>
	/// A guide line of a drawing (root of the guidelines' hierarchy).
	/// </summary>
	[Serializable]
	public abstract class NGuideline : NDiagramElement
	{
	}
}
