using System;
using System.Drawing;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
	/// <summary>
	/// A port placed at an alignment point of the bounds of an anchor element (the shape, by
	/// its unique id).
	/// </summary>
	[Serializable]
	public class NDynamicPort : NPort
	{
		public NDynamicPort(Guid anchorUniqueId, ContentAlignment alignment, DynamicPortGlueMode glueMode)
		{
			m_AnchorUniqueId = anchorUniqueId;
			m_Alignment = alignment;
			m_GlueMode = glueMode;
		}

		/// <summary>
		/// The anchor is looked up among the port's ancestors.
		/// </summary>
		public NModel Anchor
		{
			get
			{
				for(INNode node = this.ParentNode; node != null; node = node.ParentNode)
				{
					NModel model = node as NModel;
					if(model != null && model.UniqueId == m_AnchorUniqueId)
						return model;
				}
				return null;
			}
		}
		public override NPointF Location
		{
			get
			{
				NModel anchor = this.Anchor;
				if(anchor == null)
					return NPointF.Empty;

				NRectangleF b = anchor.Bounds;
				int a = (int)m_Alignment;
				// ContentAlignment: columns are bits 0,1,2 of each nibble, rows the nibbles.
				float fx = (a & 0x111) != 0 ? 0 : (a & 0x222) != 0 ? 0.5f : 1;
				float fy = a < 0x10 ? 0 : a < 0x100 ? 0.5f : 1;
				return new NPointF(b.X + b.Width * fx, b.Y + b.Height * fy);
			}
		}
		/// <summary>
		/// GlueToContour: where the line from the port location to the given point leaves the
		/// anchor's bounds; NoGlue: the port location.
		/// </summary>
		public override NPointF GetGluePoint(NPointF from)
		{
			NPointF location = this.Location;
			NModel anchor = this.Anchor;
			if(m_GlueMode == DynamicPortGlueMode.NoGlue || anchor == null)
				return location;

			NRectangleF b = anchor.Bounds;
			float dx = from.X - location.X, dy = from.Y - location.Y;
			float t = 1;
			if(dx > 0) t = Math.Min(t, (b.Right - location.X) / dx);
			if(dx < 0) t = Math.Min(t, (b.X - location.X) / dx);
			if(dy > 0) t = Math.Min(t, (b.Bottom - location.Y) / dy);
			if(dy < 0) t = Math.Min(t, (b.Y - location.Y) / dy);
			t = Math.Max(t, 0);
			return new NPointF(location.X + dx * t, location.Y + dy * t);
		}

		internal Guid m_AnchorUniqueId;
		internal ContentAlignment m_Alignment;
		internal DynamicPortGlueMode m_GlueMode;
	}
}
