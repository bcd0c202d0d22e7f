/*
 * A float rectangle stored as origin and size. Right, Bottom, Center and Size are computed on each
 * read, and ToRectangleF converts it to the drawing type.
 */
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public struct NRectangleF
	{
		public NRectangleF(float x, float y, float width, float height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public NRectangleF(Rectangle r) : this(r.X, r.Y, r.Width, r.Height)
		{
		}

		public float Right
		{
			get
			{
				return X + Width;
			}
		}

		public float Bottom
		{
			get
			{
				return Y + Height;
			}
		}

		public NSizeF Size
		{
			get
			{
				return new NSizeF(Width, Height);
			}
		}

		public NPointF Center
		{
			get
			{
				return new NPointF(X + Width / 2, Y + Height / 2);
			}
		}

		public RectangleF ToRectangleF()
		{
			return new RectangleF(X, Y, Width, Height);
		}

		/// <summary>
		/// Smallest rectangle holding both. For example, (0,0,10,10) and (5,5,10,10) give left and
		/// top 0, right and bottom 15, so (0,0,15,15). An Empty argument pulls the result out to
		/// the origin.
		/// </summary>
		public static NRectangleF Union(NRectangleF a, NRectangleF b)
		{
			float left = Math.Min(a.X, b.X);
			float top = Math.Min(a.Y, b.Y);
			return new NRectangleF(left, top, Math.Max(a.Right, b.Right) - left, Math.Max(a.Bottom, b.Bottom) - top);
		}

		public float X;
		public float Y;
		public float Width;
		public float Height;

		public static readonly NRectangleF Empty = new NRectangleF(0, 0, 0, 0);
	}
}
