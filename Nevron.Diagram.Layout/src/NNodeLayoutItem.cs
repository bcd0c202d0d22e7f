/*
 * Keeps a working copy of a node's bounds for layout: UpdateFromDOM copies them in, Translate
 * moves the copy, and UpdateDOM writes it back. For animation, StartAnimation takes a snapshot of
 * the node's current bounds, and each Animate writes a rectangle between that snapshot and the
 * copy to the node, so StartAnimation must come first.
 */
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// A layout item over the bounds of a single node
	//-----------------------------------------------------------------------------------------------------------
	public class NNodeLayoutItem : NLayoutItem
	{
		public NNodeLayoutItem(INNode node)
		{
			// The cast throws InvalidCastException for a node that is not an NModel.
			m_Node = (NModel)node;
		}

		public override NRectangleF ContentBounds
		{
			get { return m_Bounds; }
		}
		public override void UpdateFromDOM()
		{
			m_Bounds = m_Node.Bounds;
		}
		public override void UpdateDOM()
		{
			m_Node.Bounds = m_Bounds;
		}
		public override void Translate(float dx, float dy)
		{
			m_Bounds.X += dx;
			m_Bounds.Y += dy;
		}
		public override void StartAnimation()
		{
			m_StartBounds = m_Node.Bounds;
		}
		public override void Animate(float percent)
		{
			m_Node.Bounds = Interpolate(m_StartBounds, m_Bounds, percent);
		}

		// The rectangle the given part of the way from start to end
		internal static NRectangleF Interpolate(NRectangleF start, NRectangleF end, float percent)
		{
			// Linear blend per coordinate: from X 0 to X 100, percent 0.25 gives 25; percent 0
			// gives the start rectangle and 1 the end rectangle.
			return new NRectangleF(start.X + (end.X - start.X) * percent, start.Y + (end.Y - start.Y) * percent,
				start.Width + (end.Width - start.Width) * percent, start.Height + (end.Height - start.Height) * percent);
		}

		internal NModel m_Node;
		internal NRectangleF m_Bounds;
		internal NRectangleF m_StartBounds;
	}
}
