using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// A point whose coordinates are lengths, each in its own unit.
	/// </summary>
	[Serializable]
	public struct NPointL
	{
		public NPointL(NLength x, NLength y)
		{
			X = x;
			Y = y;
		}

		public NLength X;
		public NLength Y;
	}
}
