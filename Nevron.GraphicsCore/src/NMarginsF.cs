/*
 * Four float margins in left, top, right, bottom order, copied by value.
 */
using System;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public struct NMarginsF
	{
		public NMarginsF(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Left;
		public float Top;
		public float Right;
		public float Bottom;
	}
}
