using System;

namespace Nevron.Diagram
{
	/// <summary>
	/// A model made of child elements (shapes with their ports and labels).
	/// </summary>
	[Serializable]
	public abstract class NAggregateModel : NModel
	{
	}
}
