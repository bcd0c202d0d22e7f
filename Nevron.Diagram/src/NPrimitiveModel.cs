using System;

namespace Nevron.Diagram
{
	/// <summary>
	/// A model drawn as one geometric primitive (root of the primitives' hierarchy).
	/// </summary>
	[Serializable]
	public abstract class NPrimitiveModel : NModel
	{
	}
}
