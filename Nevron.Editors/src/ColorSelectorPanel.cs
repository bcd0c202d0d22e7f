using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.Editors
{
	internal class ColorSelectorPanel : SelectorPanel
	{
		/// Constructor
		public ColorSelectorPanel(ImageSelector imageSelector, Color color, int nDistanceFromBorder):
			base(imageSelector, nDistanceFromBorder)	
		{
			m_Color = color;
		}

		/// Color
		public Color Color
		{
			get 
			{ 
				return m_Color; 
			}
		}

		/// PaintContents
		public override void OnPanelPaintContents(Graphics graphics)
		{		
			Color paintColor;
			// When the alpha channel is off, alpha is forced to 255 so the color shows fully
			// opaque whatever the stored alpha.
			if(m_bEnableAlphaChannel)
			{
				paintColor = m_Color;
			}
			else
			{
				//if we must not draw alpha channel, that is the same as the Alpha being full
				paintColor = Color.FromArgb(255, m_Color);
			}

			//get the proper paint rectangle..
			Rectangle paintRect = GetPaintRectangle();

			// The checkerboard only shows through if the swatch color is partly transparent.
			if(m_bEnableAlphaChannel)
			{
				//draw a checkerboard background
				HatchBrush hatch = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.Gray, Color.White);
				graphics.FillRectangle(hatch, paintRect);
				hatch.Dispose();
				paintColor = m_Color;
			}
			else
			{
				//if we must not draw alpha channel, that is the same as the Alpha being full
				paintColor = Color.FromArgb(255, m_Color);
			}

			//draw the rectangle with the correct halftone color
			SolidBrush brush = new SolidBrush(paintColor);

			Pen borderPen = new Pen(Color.Black, 1);
			graphics.FillRectangle(brush, paintRect);
			graphics.DrawRectangle(borderPen, paintRect);

			//dispose what we used
			borderPen.Dispose();
			brush.Dispose();
		}

		public override object Clone()
		{
			return MemberwiseClone();
		}
		/// <summary>
		/// Keeps the RGB values and replaces only the alpha. An alpha outside 0 to 255 makes
		/// Color.FromArgb throw.
		/// </summary>
		public override void SetAlpha(int nAlpha)
		{
			m_Color = Color.FromArgb(nAlpha, m_Color);
		}

		#region MyRegion
		protected Color m_Color;
		#endregion
	}
}
