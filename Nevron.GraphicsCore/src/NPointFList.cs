/*
 * A list of NPointF. ToPointFArray copies an NPointF array element by element into a new PointF
 * array of the same length.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public class NPointFList : List<NPointF>
	{
		public static PointF[] ToPointFArray(NPointF[] points)
		{
			PointF[] result = new PointF[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				result[i] = new PointF(points[i].X, points[i].Y);
			}
			return result;
		}
	}
}
