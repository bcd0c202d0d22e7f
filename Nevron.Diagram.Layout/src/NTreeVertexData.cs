using Nevron.GraphicsCore;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// The tree layout state of a tree vertex (kept in the vertex Tag)
	//-----------------------------------------------------------------------------------------------------------
	public class NTreeVertexData
	{
		internal NRectangleF m_VertexBounds;	// the bounds the vertex shape gets
		internal NRectangleF m_StartBounds;		// the shape bounds when the animation starts
		internal int m_Level;					// the depth of the vertex in the tree
		internal float m_Span;					// the near edge in the span direction (first relative to the parent)
		internal float m_SpanSize;				// the size in the span direction
		internal float m_ExpandSize;			// the size in the expand direction
	}
}
