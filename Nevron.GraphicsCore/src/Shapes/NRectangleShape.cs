/*
 * AddToPath appends the rectangle to the given path as one closed rectangular figure.
 */
using System;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore.Shapes
{
	/// <summary>
	/// The rectangle itself.
	/// </summary>
	[Serializable]
	public class NRectangleShape : N2DShape
	{
		public override void AddToPath(GraphicsPath path, NRectangleF rect)
		{
			path.AddRectangle(rect.ToRectangleF());
		}
	}
}
