// Stand-in for the rich-text engine's extent type (see README).
using System;

namespace Nevron.GraphicsCore.Text.View
{
	public struct NRange1DF
	{
		public NRange1DF(float begin, float end)
		{
			Begin = begin;
			End = end;
		}

		public float GetLength()
		{
			return End - Begin;
		}

		public float Begin;
		public float End;
	}
}
