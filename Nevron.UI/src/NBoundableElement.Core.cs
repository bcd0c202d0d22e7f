using System;
using System.Drawing;

namespace Nevron.UI
{
	public abstract partial class NBoundableElement
	{
		/// <summary>
		/// The area the element paints in and the area its rendering may cover; both follow the bounds.
		/// </summary>
		[NonSerialized]
		internal Rectangle m_PaintRectangle;
		[NonSerialized]
		internal Rectangle m_RenderRectangle;

		/// <summary>
		/// How many SuspendLayout calls are pending on this element; only containers suspend layout.
		/// </summary>
		public virtual int LayoutSuspendCount
		{
			get { return 0; }
		}

		/// <summary>
		/// Clamps the requested bounds, stores them, refreshes the paint and render rectangles and
		/// reports which sides changed through OnBoundsChanged.
		/// </summary>
		protected virtual void SetBoundsCore(int left, int top, int width, int height)
		{
			m_ProposedBounds = new Rectangle(left, top, width, height);
			ClampBounds(ref left, ref top, ref width, ref height);

			BoundsChangedMask mask = BoundsChangedMask.None;
			if (left != m_Bounds.Left)
				mask |= BoundsChangedMask.Left;
			if (top != m_Bounds.Top)
				mask |= BoundsChangedMask.Top;
			if (width != m_Bounds.Width)
				mask |= BoundsChangedMask.Width;
			if (height != m_Bounds.Height)
				mask |= BoundsChangedMask.Height;

			if (mask == BoundsChangedMask.None)
				return;

			m_PrevBounds = m_Bounds;
			m_Bounds = new Rectangle(left, top, width, height);
			m_PaintRectangle = m_Bounds;
			m_RenderRectangle = m_Bounds;

			OnBoundsChanged(EventArgs.Empty, mask);
		}
	}
}
