using System;

namespace Nevron.Diagram
{
	/// <summary>
	/// A primitive whose geometry is a path.
	/// </summary>
	[Serializable]
	public abstract class NPathPrimitive : NPrimitiveModel
	{
	}
}
