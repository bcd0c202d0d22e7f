using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.Editors
{
	internal class BitmapSelectorPanel : SelectorPanel, IDisposable
	{
		#region Constructor

		public BitmapSelectorPanel(ImageSelector imageSelector, int  nDistanceFromBorder):
			base(imageSelector, nDistanceFromBorder)
		{
		}

		public BitmapSelectorPanel(ImageSelector imageSelector, int  nDistanceFromBorder, Bitmap bitmap):
			base(imageSelector, nDistanceFromBorder)
		{
			// Keeps its own copy, so the caller still owns and may dispose the bitmap it passed
			// in.
			m_Bitmap = (Bitmap)bitmap.Clone();
		}
		#endregion 

		#region Public Properties

		public Bitmap Bitmap
		{
			get
			{
				return m_Bitmap;
			}
		}
		#endregion

		#region Protected

		/// <summary>
		/// Derived panels should assign m_Bitmap here. If they do not, only the outline is drawn.
		/// </summary>
		protected virtual void OnRequestBitmap(Size szBitmapSize)
		{
		}

		//always true by default
		protected virtual bool IsBitmapSizeRelevant()
		{
			return true;
		}
		#endregion 

		#region Private members

		protected Bitmap m_Bitmap = null;

		#endregion
	
		#region Public Methods

		public virtual void Dispose()
		{
			//if we have a bitmap, dispose it
			Clear();		
		}
		#endregion 

		#region Virtual Serialization Methods

		public override object Clone()
		{
			// The shallow copy would share m_Bitmap, and disposing one panel would then break the
			// other, so the bitmap is copied.
			BitmapSelectorPanel panel = (BitmapSelectorPanel)MemberwiseClone();

			if(m_Bitmap != null)
				panel.m_Bitmap = new Bitmap(m_Bitmap);

			return panel;
		}

		public override void Clear()
		{
			//if we have a bitmap, dispose it
			if(m_Bitmap != null)
			{
				m_Bitmap.Dispose();
				m_Bitmap = null;
			}
		}
		#endregion 

		#region Public Methods

		public override void OnPanelPaintContents(Graphics graphics)
		{
			Rectangle paintRect = GetPaintRectangle();
			Rectangle drawRect = new Rectangle(paintRect.Left, paintRect.Top, paintRect.Width, paintRect.Height);

			//use to draw outside border
			Pen borderPen = new Pen(Color.Black, 1);

			// This is the size requested when regenerating, so a fresh bitmap matches the draw
			// area one to one.
			Size sz = new Size(drawRect.Width, drawRect.Height);
			
			//if first time, or size changed, let the delegate regenerate the bitmap
			if(m_Bitmap == null || (m_Bitmap.Size != sz && IsBitmapSizeRelevant()))
			{
				OnRequestBitmap(sz);
			}

			//draw bitmap if we have one
			if(m_Bitmap != null)
			{	
				InterpolationMode oldMode = graphics.InterpolationMode;
				// Nearest-neighbour keeps pixel edges sharp when a kept bitmap is stretched. The
				// previous mode is restored for later drawing.
				graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
				graphics.DrawImage(m_Bitmap, drawRect, 0,0, m_Bitmap.Width,m_Bitmap.Height, GraphicsUnit.Pixel);
				graphics.InterpolationMode = oldMode;
			}
			//draw outside border
			graphics.DrawRectangle(borderPen, paintRect);

			//dispose what we used
			borderPen.Dispose();
		}		
		#endregion 

	}
}
