using System;
using System.ComponentModel;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
	/// <summary>
	/// A drawing: layers of shapes (one of them active) on a page with bounds that can be sized
	/// to the content.
	/// </summary>
	[Serializable]
	public class NDrawingDocument : NDocument
	{
		public NDrawingDocument()
		{
			m_Bounds = new NRectangleF(0, 0, 800, 600);
			NLayer layer = new NLayer();
			// the first layer is part of the new document, not an undoable step
			this.HistoryService.Pause();
			AddChild(layer);
			this.HistoryService.Resume();
			m_ActiveLayerUniqueId = layer.UniqueId;
		}

		#region Properties
		[Browsable(false)]
		public NLayer ActiveLayer
		{
			get { return GetChildFromUniqueId(m_ActiveLayerUniqueId) as NLayer; }
			set
			{
				if(value == null || IndexOfChild(value) == -1)
					throw new ArgumentException("The active layer must be a layer of this document");
				m_ActiveLayerUniqueId = value.UniqueId;
			}
		}
		public NRectangleF Bounds
		{
			get { return m_Bounds; }
			set
			{
				if(m_Bounds.Equals(value))
					return;
				RecordPropertyChange("Bounds");
				m_Bounds = value;
				FirePropertyChanged("Bounds");
			}
		}
		/// <summary>
		/// The union of the bounds of the shapes in the layers (Empty when there are none).
		/// </summary>
		[Browsable(false)]
		public NRectangleF ContentBounds
		{
			get
			{
				NNodeList shapes = GetLayerShapes();
				NRectangleF bounds = NRectangleF.Empty;
				for(int i = 0; i < shapes.Count; i++)
					bounds = i == 0 ? ((NShape)shapes[i]).Bounds : NRectangleF.Union(bounds, ((NShape)shapes[i]).Bounds);
				return bounds;
			}
		}
		#endregion

		#region Methods
		public void SizeToContent()
		{
			SizeToContent(m_AutoBoundsMinSize, m_AutoBoundsPadding);
		}
		/// <summary>
		/// Makes the settings the document's auto-bounds settings, moves the content so that it
		/// starts at the padding's left and top, and sizes the document to the content plus the
		/// padding, no smaller than minSize. One undo step.
		/// </summary>
		public void SizeToContent(NSizeF minSize, NMargins padding)
		{
			m_AutoBoundsMinSize = minSize;
			m_AutoBoundsPadding = padding;

			StartTransaction("Size to content");
			NNodeList shapes = GetLayerShapes();
			NRectangleF content = this.ContentBounds;
			if(shapes.Count == 0)
				content = new NRectangleF(m_Bounds.X + padding.Left, m_Bounds.Y + padding.Top, 0, 0);

			float dx = m_Bounds.X + padding.Left - content.X;
			float dy = m_Bounds.Y + padding.Top - content.Y;
			if(dx != 0 || dy != 0)
			{
				for(int i = 0; i < shapes.Count; i++)
					((NShape)shapes[i]).Translate(dx, dy);
			}

			this.Bounds = new NRectangleF(m_Bounds.X, m_Bounds.Y,
				Math.Max(minSize.Width, content.Width + padding.Left + padding.Right),
				Math.Max(minSize.Height, content.Height + padding.Top + padding.Bottom));
			Commit();
		}
		private NNodeList GetLayerShapes()
		{
			NNodeList shapes = new NNodeList();
			for(int i = 0; i < ChildrenCount(null); i++)
				((NLayer)GetChildAt(i)).AccumulateDescendants(null, 0, shapes);
			return shapes;
		}
		public override bool CanInsertChild(int index, INNode node)
		{
			return node is NLayer && base.CanInsertChild(index, node);
		}
		#endregion

		#region Fields
		internal Guid m_ActiveLayerUniqueId;
		internal NRectangleF m_Bounds;
		internal NSizeF m_AutoBoundsMinSize;
		internal NMargins m_AutoBoundsPadding;
		#endregion
	}
}
