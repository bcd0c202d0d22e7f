using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// Rectangle arithmetic shared by the elements' layouts.
	/// </summary>
	public sealed class NLayoutHelper
	{
		private NLayoutHelper() { }

		public const ContentAlignment AnyTop = ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight;
		public const ContentAlignment AnyMiddle = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;
		public const ContentAlignment AnyBottom = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;
		const ContentAlignment AnyCenter = ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter;
		const ContentAlignment AnyRight = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;

		/// <summary>
		/// The largest square centred in r.
		/// </summary>
		public static Rectangle GetSquare(Rectangle r)
		{
			int side = Math.Min(r.Width, r.Height);
			return new Rectangle(r.Left + (r.Width - side) / 2, r.Top + (r.Height - side) / 2, side, side);
		}

		public static Rectangle CenterRect(Rectangle r, Size size)
		{
			return new Rectangle(r.Left + (r.Width - size.Width) / 2, r.Top + (r.Height - size.Height) / 2, size.Width, size.Height);
		}

		/// <summary>
		/// A rectangle of the given size placed in bounds by the alignment.
		/// </summary>
		public static Rectangle GetContentBounds(Rectangle bounds, Size size, ContentAlignment align)
		{
			int x = bounds.Left;
			if ((align & AnyCenter) != 0)
				x += (bounds.Width - size.Width) / 2;
			else if ((align & AnyRight) != 0)
				x = bounds.Right - size.Width;

			int y = bounds.Top;
			if ((align & AnyMiddle) != 0)
				y += (bounds.Height - size.Height) / 2;
			else if ((align & AnyBottom) != 0)
				y = bounds.Bottom - size.Height;

			return new Rectangle(x, y, size.Width, size.Height);
		}

		/// <summary>
		/// r less the padding, never narrower or lower than zero.
		/// </summary>
		public static Rectangle ApplyPadding(Rectangle r, NPadding padding)
		{
			return new Rectangle(r.Left + padding.m_Left, r.Top + padding.m_Top,
				Math.Max(0, r.Width - padding.m_Left - padding.m_Right),
				Math.Max(0, r.Height - padding.m_Top - padding.m_Bottom));
		}

		/// <summary>
		/// The size of a content of width x height together with the margins around it.
		/// </summary>
		public static Size DeflateSize(int width, int height, NPadding margins)
		{
			return new Size(width + margins.m_Left + margins.m_Right, height + margins.m_Top + margins.m_Bottom);
		}

		/// <summary>
		/// Mirrors left and right alignments when right-to-left is on.
		/// </summary>
		public static ContentAlignment RtlTranslateContent(RightToLeft rtl, ContentAlignment align)
		{
			if (rtl != RightToLeft.Yes)
				return align;

			switch (align)
			{
				case ContentAlignment.TopLeft: return ContentAlignment.TopRight;
				case ContentAlignment.TopRight: return ContentAlignment.TopLeft;
				case ContentAlignment.MiddleLeft: return ContentAlignment.MiddleRight;
				case ContentAlignment.MiddleRight: return ContentAlignment.MiddleLeft;
				case ContentAlignment.BottomLeft: return ContentAlignment.BottomRight;
				case ContentAlignment.BottomRight: return ContentAlignment.BottomLeft;
			}
			return align;
		}
	}
}
