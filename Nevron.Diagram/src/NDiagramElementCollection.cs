using System;

namespace Nevron.Diagram
{
	/// <summary>
	/// An element that only groups child elements (layers, ports, labels).
	/// </summary>
	[Serializable]
	public class NDiagramElementCollection : NDiagramElement
	{
	}
}
