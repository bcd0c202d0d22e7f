/*
 * Holds a vertex's force directed layout state: its lock flag, location, bounds, start location
 * and the force acting on it. The properties are plain get/set pairs over internal fields, which
 * code in the assembly can also change directly.
 */
using Nevron.GraphicsCore;

namespace Nevron.Diagram.Layout
{
	//-----------------------------------------------------------------------------------------------------------
	// The force directed layout state of a graph vertex (kept in the vertex Tag)
	//-----------------------------------------------------------------------------------------------------------
	public class NGraphVertexData
	{
		public bool Locked
		{
			get { return m_Locked; }
			set { m_Locked = value; }
		}
		public NPointF Location
		{
			get { return m_Location; }
			set { m_Location = value; }
		}
		public NRectangleF Bounds
		{
			get { return m_Bounds; }
			set { m_Bounds = value; }
		}
		public NPointF StartLocation
		{
			get { return m_StartLocation; }
			set { m_StartLocation = value; }
		}
		public NPointF CurrentForce
		{
			get { return m_CurrentForce; }
			set { m_CurrentForce = value; }
		}

		// Moves the vertex location and bounds together
		public void Translate(float dx, float dy)
		{
			m_Location.X += dx;
			m_Location.Y += dy;
			m_Bounds.X += dx;
			m_Bounds.Y += dy;
		}

		/// <summary>
		/// Translate is the only member that keeps location and bounds in step; writing Location or
		/// Bounds alone leaves the other unchanged.
		/// </summary>
		internal bool m_Locked;
		internal NPointF m_Location;
		internal NRectangleF m_Bounds;
		internal NPointF m_StartLocation;
		internal NPointF m_CurrentForce;
	}
}
