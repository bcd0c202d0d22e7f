/*
 * A float width and height, built directly or from an integer Size; Empty is zero by zero.
 */
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public struct NSizeF
	{
		public NSizeF(float width, float height)
		{
			Width = width;
			Height = height;
		}

		public NSizeF(Size size) : this(size.Width, size.Height)
		{
		}

		public float Width;
		public float Height;

		public static readonly NSizeF Empty = new NSizeF(0, 0);
	}
}
