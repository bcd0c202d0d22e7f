using System;
using System.ComponentModel;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
	/// <summary>
	/// An element with a geometry: its bounds, whose changes go to the history and the event sink.
	/// </summary>
	[Serializable]
	public abstract class NModel : NDiagramElement
	{
		public virtual NRectangleF Bounds
		{
			get { return m_Bounds; }
			set
			{
				if(m_Bounds.Equals(value) || !FirePropertyChanging("Bounds", value))
					return;
				RecordPropertyChange("Bounds");
				m_Bounds = value;
				FirePropertyChanged("Bounds");
			}
		}
		[Browsable(false)]
		public virtual NPointF PinPoint
		{
			get { return this.Bounds.Center; }
		}
		public virtual void Translate(float dx, float dy)
		{
			NRectangleF bounds = this.Bounds;
			this.Bounds = new NRectangleF(bounds.X + dx, bounds.Y + dy, bounds.Width, bounds.Height);
		}

		internal NRectangleF m_Bounds;
	}
}
