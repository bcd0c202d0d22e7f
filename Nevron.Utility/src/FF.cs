using System;

namespace Nevron.Utility
{
	/// <summary>
	/// Field visibility for NReflector.DeepCopyFields; AllNonPublic takes the public fields
	/// and the non-public ones.
	/// </summary>
	[Flags]
	public enum FF
	{
		Public = 1,
		NonPublic = 2,
		AllNonPublic = Public | NonPublic
	}
}
