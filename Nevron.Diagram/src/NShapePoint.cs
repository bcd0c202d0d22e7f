using System;

namespace Nevron.Diagram
{
	/// <summary>
	/// A point element of a shape (root of the shape points' hierarchy).
	/// </summary>
	[Serializable]
	public abstract class NShapePoint : NDiagramElement
	{
	}
}
