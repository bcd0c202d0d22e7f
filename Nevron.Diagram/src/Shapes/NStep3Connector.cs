using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.Shapes
{
	/// <summary>
	/// A connector of three segments at right angles: vertical, horizontal, vertical when
	/// verticalFirst is true (horizontal, vertical, horizontal otherwise), bending half way.
	/// </summary>
	[Serializable]
	public class NStep3Connector : NLineShape
	{
		public NStep3Connector(bool verticalFirst)
		{
			m_VerticalFirst = verticalFirst;
		}
		public override NPointF[] Points
		{
			get
			{
				NPointF s = this.StartPoint, e = this.EndPoint;
				if(m_VerticalFirst)
				{
					float y = (s.Y + e.Y) / 2;
					return new NPointF[] { s, new NPointF(s.X, y), new NPointF(e.X, y), e };
				}
				float x = (s.X + e.X) / 2;
				return new NPointF[] { s, new NPointF(x, s.Y), new NPointF(x, e.Y), e };
			}
		}

		internal bool m_VerticalFirst;
	}
}
