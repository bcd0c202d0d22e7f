/*
 * A float point; ToString gives the form {X=1.5, Y=2}, and Empty is the origin.
 */
using System;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public struct NPointF
	{
		public NPointF(float x, float y)
		{
			X = x;
			Y = y;
		}

		public override string ToString()
		{
			return "{X=" + X + ", Y=" + Y + "}";
		}

		public float X;
		public float Y;

		public static readonly NPointF Empty = new NPointF(0, 0);
	}
}
