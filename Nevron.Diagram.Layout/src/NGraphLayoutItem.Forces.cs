using Nevron.Diagram.DataStructures;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.Layout
{
	public partial class NGraphLayoutItem
	{
		//-----------------------------------------------------------------------------------------------------------
		// applyVertexForces: the force on a vertex is the spring attraction of its neighbours plus the
		// electrical repulsion of the other vertices
		//-----------------------------------------------------------------------------------------------------------
		private void applyVertexForces(NForceDirectedLayout layout, NGraphVertex vertex)
		{
			NPointF attraction = calcVertexAttraction(layout, vertex);
			NPointF repulsion = calcVertexRepulsion(layout, vertex);

			(vertex.Tag as NGraphVertexData).m_CurrentForce = new NPointF(attraction.X + repulsion.X, attraction.Y + repulsion.Y);
		}
	}
}
