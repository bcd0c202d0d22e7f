using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// A vector (or point) in 3D space with float coordinates.
	/// </summary>
	[Serializable]
	public struct NVector3DF
	{
		public NVector3DF(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float X;
		public float Y;
		public float Z;
	}
}
