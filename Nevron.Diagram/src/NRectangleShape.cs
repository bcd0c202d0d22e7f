using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
	/// <summary>
	/// A rectangle with a default label and a port collection.
	/// </summary>
	[Serializable]
	public class NRectangleShape : NShape
	{
		public NRectangleShape() : this(NRectangleF.Empty)
		{
		}
		public NRectangleShape(NRectangleF bounds)
		{
			m_Bounds = bounds;
			CreateShapeElements(ShapeElementsMask.Ports | ShapeElementsMask.DefaultLabel);
		}
	}
}
