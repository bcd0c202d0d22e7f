/*
 * Holds one selector cell's rectangle, state, border inset and redraw flag, and paints it in
 * coordinates local to the panel. PanelPaint fills the cell with the selector's back color, draws
 * the state background and border through PaintBackground, then calls the OnPanelPaintContents
 * hook that the bitmap and color panels override, and finally clears the redraw flag. Setting
 * PanelState to a different value calls Invalidate, and NeedsRedraw reports that flag to the
 * owner. TogglePanelState and UpgradedTrackState only compute a next state; the caller must assign
 * it through PanelState.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Nevron.Editors
{
	internal partial class SelectorPanel
	{
		#region Protected

		protected int m_nDistanceFromBorder;
		protected ImageSelector m_imageSelector;
		protected PanelState m_nPanelState;
		protected Rectangle m_Position;
		protected bool m_bNeedsRedraw;
		protected bool m_bEnableAlphaChannel;

		#endregion
		#region Public Methods

		/// <summary>
		/// Returns the next state without storing it: psSelected and psTrackSelected both lead to
		/// psTrack, while psNormal and psTrack both lead to psTrackSelected.
		/// </summary>
		public PanelState TogglePanelState()
		{
			// if the state is psSelected, set psTrack
			if(m_nPanelState == PanelState.psSelected)
				return PanelState.psTrack;
			
			//if the state is psTrack, set track selected
			if(m_nPanelState == PanelState.psTrack)
				return PanelState.psTrackSelected;
			
			//if state is psTrackSelected, set psTrack
			if(m_nPanelState == PanelState.psTrackSelected)
				return PanelState.psTrack;

			//if state is psNormal, set psTrackSelected
			if(m_nPanelState == PanelState.psNormal)
				return PanelState.psTrackSelected;

			// Any other state value comes back unchanged.
			return m_nPanelState;
		}

		/// <summary>
		/// Adds tracking to the current state without storing it: psNormal becomes psTrack and
		/// psSelected becomes psTrackSelected; states already tracking are returned as they are.
		/// </summary>
		public PanelState UpgradedTrackState()
		{
			//if the state is psNormal, set psTrack
			if(m_nPanelState == PanelState.psNormal)
				return PanelState.psTrack;

			//if the state is psSelected, set track selected
			if(m_nPanelState == PanelState.psSelected)
				return PanelState.psTrackSelected;		
			
			return m_nPanelState;
		}

		public bool IsPointInPanel(Point pt)
		{
			// pt must be in the same coordinates as Position; Rectangle.Contains excludes the
			// right and bottom edges.
			return m_Position.Contains(pt);
		}
		#endregion 

		#region Virtual Methods

		public virtual void OnPanelPaintContents(Graphics graphics)
		{
		}
		
		public virtual void PanelPaint(Graphics graphicsTarget)
		{
            //fill with the selector's background color
            SolidBrush backBrush = new SolidBrush(m_imageSelector.BackColor);
            // Only the size of Position is used here, because painting happens with the origin at
            // the panel's top-left corner.
            graphicsTarget.FillRectangle(backBrush, 0, 0, m_Position.Width, m_Position.Height);
            backBrush.Dispose();

			//draw the state
			PaintBackground(graphicsTarget );
					
			//draw contents
			OnPanelPaintContents(graphicsTarget);	

			//we don't need to redraw
			m_bNeedsRedraw = false ;
		}
		
		public virtual void SetAlpha(int nAlpha)
		{
		}
		#endregion 

		#region Properties

		public bool EnableAlphaChannel
		{
			get 
			{ 
				return m_bEnableAlphaChannel; 
			}

			set
			{
				m_bEnableAlphaChannel = value ;
			}
		}

		public int DistanceFromBorder
		{
			get 
			{ 
				return m_nDistanceFromBorder ; 
			}	
			
			set 
			{ 
				m_nDistanceFromBorder = value ; 
			}
		}	

		public bool NeedsRedraw
		{
			get 
			{ 
				return m_bNeedsRedraw ; 
			}
		}	

		public Rectangle Position 
		{ 
			get 
			{ 
				return m_Position ; 
			}
			
			set 
			{ 
				m_Position = value ; 
			}
		}
	
		public Rectangle InflatedPosition
		{
			get
			{
				// Grows the rectangle by one pixel on every side, e.g. (10,10,20,20) gives
				// (9,9,22,22).
				return new Rectangle(m_Position.Left - 1, m_Position.Top - 1,
					m_Position.Width + 2, m_Position.Height + 2);
			}
		}

		public PanelState PanelState
		{
			get
			{
				return m_nPanelState;
			}

			set
			{
				// Only a real change marks the panel for redraw, so setting the same state again
				// costs no repaint.
				PanelState nOldState = m_nPanelState;
				m_nPanelState = value;
				if(nOldState != value)
					Invalidate();
			}
		}


		#endregion

		#region Protected

        protected void Draw3DFrame(Graphics graphics, Rectangle rect, Color colorLight, Color colorDark)
        {
            Pen penLight = new Pen(colorLight); 
            Pen penDark = new Pen(colorDark);
            penLight.Width = 1;
            penDark.Width = 1;
            graphics.DrawLine(penLight, rect.Left, rect.Top, rect.Right - 1, rect.Top);
            graphics.DrawLine(penLight, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);

            graphics.DrawLine(penDark, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
            graphics.DrawLine(penDark, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            penLight.Dispose(); 
            penDark.Dispose();
        }

		protected TextureBrush InitSelectBackgroundBrush(Color color1, Color color2)
		{
			// Produces an 8x8 tile of single-pixel alternation: even rows start with color1 and
			// odd rows with color2, giving a fine checkerboard.
			Bitmap bitmap = new Bitmap(8,8, PixelFormat.Format24bppRgb);
			for(int i = 0; i < 8; i ++)
				for(int j = 0; j < 8; j += 2)
					if(i % 2 == 0)
					{
						bitmap.SetPixel(j,i, color1);
						bitmap.SetPixel(j + 1,i, color2);
					}
					else
					{
						bitmap.SetPixel(j,i, color2);
						bitmap.SetPixel(j + 1,i, color1);
					}

			TextureBrush brush = new TextureBrush(bitmap);
			bitmap.Dispose();
			return brush;
		}
		protected Rectangle GetPaintRectangle()
		{
			// Insets by the distance on every side and takes one more pixel, because DrawRectangle
			// covers width+1 pixels. E.g. Position 40x30 with distance 3 gives (3,3,33,23), so the
			// outline ends at x=36, leaving 3 pixels on the right.
			return new Rectangle(m_nDistanceFromBorder, m_nDistanceFromBorder,
				m_Position.Width - m_nDistanceFromBorder * 2 - 1, m_Position.Height - m_nDistanceFromBorder * 2 - 1);
		}
		protected void PaintBackground(Graphics graphics)
		{
			Rectangle rect = new Rectangle(0, 0, m_Position.Width , m_Position.Height);

			NPalette palette = NUIManager.Palette;

            Color control = palette.Control;
            Color controlLight = palette.ControlLight;
            Color controlDark = palette.ControlDark;

			// psSelected gets the checker texture and psTrackSelected a solid dark fill; both then
			// jump to default for the border. psNormal gets neither fill nor border.
			switch(m_nPanelState)
			{
				case PanelState.psSelected: 
					using(TextureBrush brush = InitSelectBackgroundBrush(controlDark, controlLight))
					{
						graphics.FillRectangle(brush, rect);
					}
					goto default;
				
				case PanelState.psTrackSelected:
					using(SolidBrush selectedTrack = new SolidBrush(controlDark))
					{
						graphics.FillRectangle(selectedTrack, rect);
					}
					goto default;
					
				case PanelState.psNormal:
				default:
					// Shrinks the rectangle so the border's right and bottom lines stay inside the
					// panel.
					rect.Width -= 1;
					rect.Height -= 1;

					switch(m_nPanelState)
					{
						case PanelState.psSelected:	
						case PanelState.psTrackSelected:
							// Selected states look pressed with a sunken border, while plain
							// tracking gets a raised one.
							NUIRenderer.DrawBorder3D(graphics, rect, BorderStyle3D.Sunken, controlDark, controlLight);
							break;

						case PanelState.psTrack:
							NUIRenderer.DrawBorder3D(graphics, rect, BorderStyle3D.Raised, controlDark, controlLight);
							break;
					}
					break;

			}
		}
		
		#endregion 
		
		#region Internal
		public void Invalidate()
		{
			// Only sets the flag; the repaint happens when the owner reads NeedsRedraw and calls
			// PanelPaint.
			m_bNeedsRedraw = true;
		}
		#endregion 

		#region Virtual Serialization Methods

		public virtual void Clear()
		{
		}

		public virtual object Clone()
		{
			// A shallow copy that shares m_imageSelector; the bitmap panel overrides this to give
			// the copy its own bitmap.
			return MemberwiseClone();
		}
		#endregion 
	}
}
