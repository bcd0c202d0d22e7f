using System;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Utility;

namespace Nevron.Diagram
{
	/// <summary>
	/// A 1D shape from a start to an end point. Each end can be glued to a shape: it then lies
	/// on the port that was the shape's default port when it was glued (or on the shape's pin
	/// point), and follows the shape. Glued shapes are kept by unique id and looked up in the
	/// document, so the glue survives undo and redo.
	/// </summary>
	[Serializable]
	public class NLineShape : NShape
	{
		public NLineShape()
		{
		}
		public NLineShape(NPointF startPoint, NPointF endPoint)
		{
			m_StartPoint = startPoint;
			m_EndPoint = endPoint;
		}

		#region Properties
		public override bool Is1D
		{
			get { return true; }
		}
		public NShape FromShape
		{
			get { return ResolveShape(m_FromShapeUniqueId, m_FromShapeCache); }
			set
			{
				RecordFieldsChange("Glue start", "m_FromShapeUniqueId", "m_FromPortUniqueId");
				Glue(value, out m_FromShapeUniqueId, out m_FromPortUniqueId, out m_FromShapeCache);
				FirePropertyChanged("FromShape");
			}
		}
		public NShape ToShape
		{
			get { return ResolveShape(m_ToShapeUniqueId, m_ToShapeCache); }
			set
			{
				RecordFieldsChange("Glue end", "m_ToShapeUniqueId", "m_ToPortUniqueId");
				Glue(value, out m_ToShapeUniqueId, out m_ToPortUniqueId, out m_ToShapeCache);
				FirePropertyChanged("ToShape");
			}
		}
		/// <summary>
		/// The start point: on the glued shape, or the point last set.
		/// </summary>
		public NPointF StartPoint
		{
			get { return GetEndPoint(this.FromShape, m_FromPortUniqueId, m_StartPoint, this.ToShape, m_ToPortUniqueId, m_EndPoint); }
			set
			{
				RecordPropertyChange("StartPoint");
				m_StartPoint = value;
				FirePropertyChanged("StartPoint");
			}
		}
		public NPointF EndPoint
		{
			get { return GetEndPoint(this.ToShape, m_ToPortUniqueId, m_EndPoint, this.FromShape, m_FromPortUniqueId, m_StartPoint); }
			set
			{
				RecordPropertyChange("EndPoint");
				m_EndPoint = value;
				FirePropertyChanged("EndPoint");
			}
		}
		/// <summary>
		/// The points the shape is drawn through.
		/// </summary>
		public virtual NPointF[] Points
		{
			get { return new NPointF[] { this.StartPoint, this.EndPoint }; }
		}
		/// <summary>
		/// The box around the points. Setting it maps the ends that are not glued from the old
		/// box to the new one.
		/// </summary>
		public override NRectangleF Bounds
		{
			get
			{
				NPointF[] points = this.Points;
				float x1 = points[0].X, y1 = points[0].Y, x2 = x1, y2 = y1;
				for(int i = 1; i < points.Length; i++)
				{
					x1 = Math.Min(x1, points[i].X); y1 = Math.Min(y1, points[i].Y);
					x2 = Math.Max(x2, points[i].X); y2 = Math.Max(y2, points[i].Y);
				}
				return new NRectangleF(x1, y1, x2 - x1, y2 - y1);
			}
			set
			{
				NRectangleF old = this.Bounds;
				if(m_FromShapeUniqueId == Guid.Empty)
					this.StartPoint = MapPoint(m_StartPoint, old, value);
				if(m_ToShapeUniqueId == Guid.Empty)
					this.EndPoint = MapPoint(m_EndPoint, old, value);
			}
		}
		#endregion

		#region Implementation
		private static NPointF MapPoint(NPointF point, NRectangleF from, NRectangleF to)
		{
			float sx = from.Width == 0 ? 1 : to.Width / from.Width;
			float sy = from.Height == 0 ? 1 : to.Height / from.Height;
			return new NPointF(to.X + (point.X - from.X) * sx, to.Y + (point.Y - from.Y) * sy);
		}
		private void Glue(NShape shape, out Guid shapeUniqueId, out Guid portUniqueId, out NShape cache)
		{
			if(shape != null && shape.Is1D)
				throw new ArgumentException("Connectors glue to 2D shapes only");
			cache = shape;
			shapeUniqueId = shape == null ? Guid.Empty : shape.UniqueId;
			portUniqueId = shape == null || shape.Ports == null ? Guid.Empty : shape.Ports.DefaultPortUniqueId;
		}
		private NShape ResolveShape(Guid uid, NShape cache)
		{
			if(uid == Guid.Empty)
				return null;
			NDocument document = this.Document;
			NShape shape = document == null ? null : document.GetElementFromUniqueId(uid) as NShape;
			return shape != null ? shape : cache;
		}
		private static NPort GetPort(NShape shape, Guid portUniqueId)
		{
			if(shape.Ports == null || portUniqueId == Guid.Empty)
				return null;
			return shape.Ports.GetChildFromUniqueId(portUniqueId) as NPort;
		}
		private static NPointF GetAnchorPoint(NShape shape, Guid portUniqueId, NPointF point)
		{
			if(shape == null)
				return point;
			NPort port = GetPort(shape, portUniqueId);
			return port == null ? shape.PinPoint : port.Location;
		}
		private static NPointF GetEndPoint(NShape shape, Guid portUniqueId, NPointF point, NShape otherShape, Guid otherPortUniqueId, NPointF otherPoint)
		{
			if(shape == null)
				return point;
			NPort port = GetPort(shape, portUniqueId);
			if(port == null)
				return shape.PinPoint;
			return port.GetGluePoint(GetAnchorPoint(otherShape, otherPortUniqueId, otherPoint));
		}
		#endregion

		#region Fields
		internal NPointF m_StartPoint;
		internal NPointF m_EndPoint;
		internal Guid m_FromShapeUniqueId;
		internal Guid m_FromPortUniqueId;
		internal Guid m_ToShapeUniqueId;
		internal Guid m_ToPortUniqueId;
		[NonSerialized]
		[NReferenceField]
		internal NShape m_FromShapeCache;
		[NonSerialized]
		[NReferenceField]
		internal NShape m_ToShapeCache;
		#endregion
	}
}
