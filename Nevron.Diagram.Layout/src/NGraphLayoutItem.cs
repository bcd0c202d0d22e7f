/*
 * Holds one graph of vertices and runs the force-directed simulation on it. The constructor
 * attaches an NGraphVertexData to every vertex's Tag, and every other member reads and writes
 * location, bounds, force and lock state through that object rather than through the shape. Layout
 * repeats applyForces, calcTotalForce and applyMovement until the largest force falls below the
 * stop threshold or the iteration limit is reached, reading its settings from the
 * NForceDirectedLayout passed in. UpdateFromDOM copies shape positions into the vertex data,
 * UpdateDOM copies bounds back, and StartAnimation with Animate moves the shapes step by step
 * between the two.
 */
using System;
using Nevron.Diagram;
using Nevron.Diagram.DataStructures;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.Layout
{
	public partial class NGraphLayoutItem : NLayoutItem
	{
		public NGraphLayoutItem(NGraph graph)
		{
			if (graph == null)
			{
				throw new ArgumentNullException("graph");
			}
			
			m_Graph = graph;

			// Associate with each vertex NGraphVertexData
			//-----------------------------------------------------------------------------------------------------------
			NGraphVertexList vertices = graph.Vertices;
			// Any existing Tag is replaced, so per-vertex state from an earlier run never carries
			// over; the loop direction has no effect on the result.
			for(int i = vertices.Count - 1; i >= 0; i--)
			{
				vertices[i].Tag = new NGraphVertexData();
			}
		}

		#region Public Methods

		//-----------------------------------------------------------------------------------------------------------
		// RandomizePositions: randomly positions the vertex in random space
		//-----------------------------------------------------------------------------------------------------------
		public void RandomizePositions(float randomArea)
		{
			// Next(100) yields integers 0 to 99, so each coordinate lands on one of 100 evenly
			// spaced points from randomArea / 2 up to just under 1.5 * randomArea.
			System.Random random = new System.Random();

			NGraphVertexList vertices = m_Graph.Vertices;
			for(int i = 0, count = vertices.Count; i < count; i++)
			{
				NGraphVertexData data = vertices[i].Tag as NGraphVertexData;

				// Locked vertices keep their location, so preserved nodes are not scattered.
				if(data.m_Locked != true)
				{
					float rX = (random.Next(100) * randomArea) / 100 + randomArea / 2;
					float rY = (random.Next(100) * randomArea) / 100 + randomArea / 2;

					// Translate takes an offset, so the difference between the chosen point and
					// the current location is passed.
					float translationX = rX - data.m_Location.X;
					float translationY = rY - data.m_Location.Y;
					data.Translate(translationX, translationY);
				}
			}
		}

		#endregion

		#region Public Properties

		//-----------------------------------------------------------------------------------------------------------
		// ContentBounds
		//-----------------------------------------------------------------------------------------------------------
		public override NRectangleF ContentBounds
		{
			get
			{
				NGraphVertexList vertices = m_Graph.Vertices;
				int count = vertices.Count;

				// An empty graph yields NRectangleF.Empty; otherwise the first vertex's bounds
				// seed the union, so the Empty value is never merged into the result.
				NRectangleF bounds = NRectangleF.Empty;
				for(int i = 0; i < count; i++)
				{
					NGraphVertexData data = vertices[i].Tag as NGraphVertexData;
					if(i == 0)
					{
						bounds = data.Bounds;
					}
					else
					{
						bounds = NRectangleF.Union(bounds, data.Bounds);
					}
				}

				return bounds;
			}
		}

		//-----------------------------------------------------------------------------------------------------------
		// Graph
		//-----------------------------------------------------------------------------------------------------------
		public NGraph Graph
		{
			get
			{
				return m_Graph;
			}
		}
		
		#endregion

		#region Overridden Methods Methods

		//-----------------------------------------------------------------------------------------------------------
		// UpdateFromDOM:
		//-----------------------------------------------------------------------------------------------------------
		public override void UpdateFromDOM()
		{
			NGraphVertexList vertices = m_Graph.Vertices;

			for(int i = 0, count = vertices.Count; i < count; i++)
			{
				NGraphVertexData data = vertices[i].Tag as NGraphVertexData;
				NShape shape = vertices[i].Shape;
				// The pin point becomes the location the force calculations work with, while
				// Bounds is kept for ContentBounds and for the write-back in UpdateDOM.
				data.Location = shape.PinPoint;
				data.Bounds = shape.Bounds;
			}
		}

		//-----------------------------------------------------------------------------------------------------------
		// UpdateDom:
		//-----------------------------------------------------------------------------------------------------------
		public override void UpdateDOM()
		{
			NGraphVertexList vertices = m_Graph.Vertices;

			for(int i = 0, count = vertices.Count; i < count; i++)
			{
				NGraphVertexData data = vertices[i].Tag as NGraphVertexData;
				NShape shape = vertices[i].Shape;
				// Only Bounds is written back to the shape; Location is not assigned here.
				shape.Bounds = data.Bounds;
			}
		}
        
		//-----------------------------------------------------------------------------------------------------------
		// Translate:
		//-----------------------------------------------------------------------------------------------------------
		public override void Translate(float dx, float dy)
		{
			NGraphVertexList vertices = m_Graph.Vertices;

			for(int i = 0, count = vertices.Count; i < count; i++)
			{
				NGraphVertexData data = vertices[i].Tag as NGraphVertexData;
				// Every vertex is shifted by the same offset, moving the whole graph as a block;
				// AlignContentToItemBounds relies on this.
				data.Translate(dx, dy);
			}
		}

		//-----------------------------------------------------------------------------------------------------------
		// StartAnimation: 
		//-----------------------------------------------------------------------------------------------------------
		public override void StartAnimation()
		{
			NGraphVertexList vertices = m_Graph.Vertices;

			for(int i = 0, count = vertices.Count; i < count; i++)
			{
				NShape shape = vertices[i].Shape;
				NGraphVertexData data = vertices[i].Tag as NGraphVertexData;
				// The start is taken from the shape, which still shows its pre-layout position
				// because NLayout.UpdateDOM calls StartAnimation before writing the final bounds.
				data.StartLocation = shape.PinPoint;
			}
		}

		//-----------------------------------------------------------------------------------------------------------
		// Animate: 
		//-----------------------------------------------------------------------------------------------------------
		public override void Animate(float percent)
		{
			NGraphVertexList vertices = m_Graph.Vertices;

			for(int i = 0, count = vertices.Count; i < count; i++)
			{
				NGraphVertex vertex = vertices[i];

				NGraphVertexData data = vertex.Tag as NGraphVertexData;

				NPointF start = data.StartLocation;
				NPointF end = data.Location;

				// Linear interpolation from start to computed location; for example percent 0.5
				// with start (0, 0) and end (100, 40) places the pin at (50, 20).
				NPointF location = new NPointF(
					start.X + (end.X - start.X) * percent,
					start.Y + (end.Y - start.Y) * percent);

				vertex.Shape.Reposition(CoordinateSystem.Pin, location);
			}
		}

		#endregion

        #region Public Methods

		public virtual void Layout(NForceDirectedLayout layout)
		{
			// The stop threshold is read once; the other settings are read by the helpers on every
			// step.
			NPointF stopForce = layout.m_StopForce;

			// Run the layout algorithm
			//-----------------------------------------------------------------------------------------------------------
			for(int step = 0; step < layout.m_MaxIterations; step ++)
			{
				// Compute the attraction and repulsion for each vertex
				applyForces(layout);
				
				// Compute the total force
				NPointF totalForce = calcTotalForce();

				// Stop the algorithm, if we have reached the equilibrium
				if(totalForce.X < stopForce.X && totalForce.Y < stopForce.Y)
				{
					// Returning here skips applyMovement, so the forces computed in this last step
					// are not applied.
					return;
				}

				// Apply the forces to the vertices
				applyMovement(layout);
			}
		}

		#endregion

		#region Private Methods

		//-----------------------------------------------------------------------------------------------------------
		// applyForces: Computes the forces applied to each vertex of the graph
		//-----------------------------------------------------------------------------------------------------------
		private void applyForces(NForceDirectedLayout layout)
		{
			// compute the applied force by each vertex in this graph
			NGraphVertexList vertices = m_Graph.Vertices;
			int count = vertices.Count;
			
			for(int i = 0; i < count; i++)
			{
				applyVertexForces(layout, vertices[i]);
			}
		}

		//-----------------------------------------------------------------------------------------------------------
		// calcTotalForce: 
		//-----------------------------------------------------------------------------------------------------------
		private NPointF calcTotalForce()
		{
			//compute the total force
			NPointF currentForce = NPointF.Empty;
			NPointF vertexForce = NPointF.Empty;

			NGraphVertexList vertices = m_Graph.Vertices;
			int count = vertices.Count;
			
			for(int i = 0; i < count; i++)
			{
				// Determine if the current vertex force is bigger from the total force
				vertexForce = (vertices[i].Tag as NGraphVertexData).CurrentForce;

				// The result is not a sum but, per axis, the largest absolute force component of
				// any vertex, so one strongly pushed vertex keeps the loop running; for example
				// forces (3, -1) and (-0.2, 4) give (3, 4).
				if(Math.Abs(vertexForce.X) > currentForce.X)
					currentForce.X = Math.Abs(vertexForce.X);
				if(Math.Abs(vertexForce.Y) > currentForce.Y)
					currentForce.Y = Math.Abs(vertexForce.Y);
			}

			return currentForce;
		}

		//-----------------------------------------------------------------------------------------------------------
		// applyMovement: Applies the forces to the vertices of the graph
		//-----------------------------------------------------------------------------------------------------------
		private void applyMovement(NForceDirectedLayout layout)
		{
			NGraphVertexList vertices = m_Graph.Vertices;
			int count = vertices.Count;
			
			for(int i = 0; i < count; i++)
			{
				applyVertexMovement(layout, vertices[i]);
			}
		}

		//-----------------------------------------------------------------------------------------------------------
		// applyVertexMovement: Applies the current force to the specific vertex
		//-----------------------------------------------------------------------------------------------------------
		private void applyVertexMovement(NForceDirectedLayout layout, NGraphVertex vertex)
		{
			NGraphVertexData userData = vertex.Tag as NGraphVertexData;

			// Locked vertices return before moving and before their force is cleared.
			if(userData.m_Locked == true)
				return;
			
			// Update the current xy
			float dx = userData.m_CurrentForce.X * layout.m_ForceMagnitudeFactor;
			// Example: a force of (1500, -200) with factor 0.05 gives (75, -10); with the default
			// MaxForce of (50, 50), X is capped to 50, so the vertex moves by (50, -10).
			float dy = userData.m_CurrentForce.Y * layout.m_ForceMagnitudeFactor;

			// The displacement is capped at MaxForce in both directions.
			if(dx > layout.m_MaxForce.X)
				dx = layout.m_MaxForce.X;
			else if(dx < -layout.m_MaxForce.X)
				dx = -layout.m_MaxForce.X;
			if(dy > layout.m_MaxForce.Y)
				dy = layout.m_MaxForce.Y;
			else if(dy < -layout.m_MaxForce.Y)
				dy = -layout.m_MaxForce.Y;

			userData.Translate(dx, dy);
			// The accumulated force is cleared once it has been applied.
			userData.m_CurrentForce = NPointF.Empty;
		}
		
		//-----------------------------------------------------------------------------------------------------------
		// calcVertexAttraction: computes the spring attraction of the neighbours of the vertex
		//-----------------------------------------------------------------------------------------------------------
		private NPointF calcVertexAttraction(NForceDirectedLayout layout, NGraphVertex vertex)
		{
			NGraphVertexData vertexData = vertex.Tag as NGraphVertexData;
			float dist, dx, dy;
			NPointF attraction = new NPointF(0, 0);
			// Offsets point from this vertex to each neighbour, so a positive force pulls toward
			// the neighbour and a negative one pushes away.
			NPointF startPoint = vertexData.m_Location;
			NPointF neighbourLocation;
			
			float springLength = layout.m_SpringLength;
			float springStiffness = layout.m_SpringStiffness;
			
			NGraphVertexList neighbours = vertex.NeighbourVertices;
			int count = neighbours.Count;
            
			for(int i = 0; i < count; i++)
			{
				neighbourLocation = (neighbours[i].Tag as NGraphVertexData).Location;
				dx = neighbourLocation.X - startPoint.X;
				dy = neighbourLocation.Y - startPoint.Y;
				
				// if the vertices are identical, just move them slightly
				if(dx == 0 && dy == 0)
				{
					// This gives dist = MinDelta * sqrt(2), which keeps the divisions below away
					// from zero.
					dx = layout.m_MinDelta;
					dy = layout.m_MinDelta;
				}
				
				dist  = (float)System.Math.Sqrt(dx * dx + dy * dy);

				if(layout.m_LogarithmicSprings)
				{
					// The log is zero at the rest length, positive beyond it and negative inside
					// it; with length 100, a distance of 200 gives about 0.69 times the stiffness
					// and a distance of 50 about -0.69.
					float force = springStiffness * (float)System.Math.Log(dist / springLength);
					attraction.X += force * (dx / dist);
					attraction.Y += force * (dy / dist);
				}
				else
				{
					//actual springs, I.e. linear force 
					float force = springStiffness * (dist - springLength);
					// Example: stiffness 1, length 100 and a neighbour 150 units away along X give
					// a force of 50, all of it on X.
					attraction.X += force * (dx / dist);
					attraction.Y += force * (dy / dist);
				}
			}
			
			return attraction;
		}
		
		//-----------------------------------------------------------------------------------------------------------
		// calcVertexRepulsion: computes the electrical repulsion of the other vertices on the vertex
		//-----------------------------------------------------------------------------------------------------------
		private NPointF calcVertexRepulsion(NForceDirectedLayout layout, NGraphVertex vertex)
		{
			NGraphVertexData userData = vertex.Tag as NGraphVertexData;
			float dist, dx, dy;
			NPointF repulsion = new NPointF(0, 0);
			
			// Offsets point from the other vertex to this one, so positive contributions push this
			// vertex away.
			NPointF location = userData.m_Location;
			NPointF other;
			
			float minDelta = layout.m_MinDelta;
			float electricalRepulsion = layout.m_ElectricalRepulsion;
			
			NGraphVertexList vertices = m_Graph.Vertices;
			int count = vertices.Count;
            
			for(int i = 0; i < count; i++)
			{
				NGraphVertex otherVertex = vertices[i];

				// A vertex does not repel itself.
				if(otherVertex == vertex) 
					continue;
				
				other = (otherVertex.Tag as NGraphVertexData).Location;
				dx = location.X - other.X;
				dy = location.Y - other.Y;

				// A gap smaller than MinDelta on an axis is replaced by MinDelta with the gap's sign
				// (positive for no gap), which keeps the distance above zero.
				if(System.Math.Abs(dx) < minDelta)
					dx = dx < 0 ? -minDelta : minDelta;

				if(System.Math.Abs(dy) < minDelta)
										dy = dy < 0 ? -minDelta : minDelta;
				
				// Each pair contributes ElectricalRepulsion / dist^2 along the unit vector dx /
				// dist, written below as ElectricalRepulsion * dx / dist^3; for a vertex 100 units
				// away on X only, with MinDelta 1, dy becomes 1, dist is about 100.005 and the
				// push is about 10 on X.
				dist = (float)System.Math.Sqrt(dx * dx + dy * dy);
				
				//actual force including the distance so, the repulsion should be D / dist^3
				float force = dist * dist * dist;     
				
				//compute the repulsion force and sum it up with the resultant repulsion
				repulsion.X += electricalRepulsion * dx / force;
				repulsion.Y += electricalRepulsion * dy / force;
			}
            
			return repulsion;
		}

        #endregion

        #region Fields

		/// <summary>
		/// Set once in the constructor and never null; the Tags of its vertices are overwritten by
		/// this item.
		/// </summary>
		internal NGraph m_Graph;

		#endregion
	}
}
