using System;
using System.ComponentModel;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
	/// <summary>
	/// A shape: bounds with a pin point at their centre, move permissions, a tag, a style, and
	/// its labels and ports kept as child collections.
	/// </summary>
	[Serializable]
	public abstract class NShape : NAggregateModel
	{
		public NShape()
		{
			m_Permissions = ShapePermissions.All;
			m_Style = new NStyle();
		}

		#region Properties
		/// <summary>
		/// True for shapes drawn between two points (lines, connectors), false for 2D shapes.
		/// </summary>
		[Browsable(false)]
		public virtual bool Is1D
		{
			get { return false; }
		}
		public ShapePermissions Permissions
		{
			get { return m_Permissions; }
			set { m_Permissions = value; }
		}
		[Browsable(false)]
		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}
		public NStyle Style
		{
			get { return m_Style; }
			set
			{
				if(value == null)
					throw new ArgumentNullException("value");
				m_Style = value;
			}
		}
		[Browsable(false)]
		public NLabelCollection Labels
		{
			get { return (NLabelCollection)GetChildOfType(typeof(NLabelCollection)); }
		}
		[Browsable(false)]
		public NPortCollection Ports
		{
			get { return (NPortCollection)GetChildOfType(typeof(NPortCollection)); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Moves the shape: Pin places its pin point at the point, Scene its top-left corner.
		/// </summary>
		public virtual void Reposition(CoordinateSystem coordinateSystem, NPointF point)
		{
			NPointF current = coordinateSystem == CoordinateSystem.Pin ? this.PinPoint : new NPointF(this.Bounds.X, this.Bounds.Y);
			this.Translate(point.X - current.X, point.Y - current.Y);
		}
		/// <summary>
		/// Creates the label and port collections and the default label that the mask names and
		/// the shape lacks.
		/// </summary>
		public virtual void CreateShapeElements(ShapeElementsMask mask)
		{
			if((mask & ShapeElementsMask.Ports) != 0 && this.Ports == null)
				AddChild(new NPortCollection());

			if((mask & (ShapeElementsMask.Labels | ShapeElementsMask.DefaultLabel)) != 0 && this.Labels == null)
				AddChild(new NLabelCollection());

			if((mask & ShapeElementsMask.DefaultLabel) != 0 && this.Labels.DefaultLabel == null)
			{
				NLabel label = new NLabel();
				this.Labels.AddChild(label);
				this.Labels.DefaultLabelUniqueId = label.UniqueId;
			}
		}
		public override object Clone()
		{
			NShape clone = (NShape)base.Clone();
			clone.m_Style = new NStyle();
			clone.m_Style.FillStyle = m_Style.FillStyle;
			clone.m_Style.StrokeStyle = m_Style.StrokeStyle;
			clone.m_Style.TextStyle = m_Style.TextStyle;
			clone.m_Style.ShadowStyle = m_Style.ShadowStyle;
			clone.m_Style.InteractivityStyle = m_Style.InteractivityStyle;
			return clone;
		}
		#endregion

		#region Fields
		internal ShapePermissions m_Permissions;
		internal object m_Tag;
		internal NStyle m_Style;
		#endregion
	}
}
