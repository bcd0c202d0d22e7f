using System;

namespace Nevron.Utility
{
	/// <summary>
	/// Which fields NReflector.DeepCopyFields copies; DeepCopy clones the copied values.
	/// </summary>
	[Flags]
	public enum BindingFlags
	{
		Instance = 1,
		Public = 2,
		NonPublic = 4,
		DeepCopy = 8
	}
}
