/*
 * Draws a grid of SelectorPanel cells and turns mouse input into hover and selection states. Cells
 * live in m_Panels in the order they were added. LayoutPanels gives each cell a CellSize square,
 * filling row by row, and OnPaint has each cell paint itself. Mouse moves go through
 * PanelFromPoint to Track, which moves the hover state. A left click toggles a cell, keeps at most
 * one cell in m_SelectedPanel and raises SelectionChanged. Both paths repaint only the cells whose
 * NeedsRedraw is set.
 */
namespace Nevron.Editors
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	/// <summary>
	/// A picker that lays its colour and bitmap cells out in rows, tracks the hovered cell and
	/// selects the clicked one.
	/// </summary>
	internal class ImageSelector : Control
	{
		public ImageSelector()
		{
			// Double buffering, with all painting done in WM_PAINT, avoids flicker on hover
			// repaints. ResizeRedraw repaints everything on resize, when the column count may
			// change.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_Panels = new ArrayList();
		}

		/// <summary>
		/// Side of a square cell, in pixels.
		/// </summary>
		public int CellSize = 24;

		public void AddPanel(SelectorPanel panel)
		{
			m_Panels.Add(panel);
			LayoutPanels();
		}

		/// <summary>
		/// The selected cell, or null.
		/// </summary>
		public SelectorPanel SelectedPanel
		{
			get
			{
				return m_SelectedPanel;
			}
		}

		public event EventHandler SelectionChanged;

		/// <summary>
		/// Tests cells in adding order and returns the first that claims the point, given in client
		/// coordinates; null when no cell does.
		/// </summary>
		public SelectorPanel PanelFromPoint(Point pt)
		{
			foreach(SelectorPanel panel in m_Panels)
			{
				if(panel.IsPointInPanel(pt))
					return panel;
			}
			return null;
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			LayoutPanels();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Track(PanelFromPoint(new Point(e.X, e.Y)));
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			Track(null);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			SelectorPanel panel = PanelFromPoint(new Point(e.X, e.Y));
			// Clicks outside every cell, and clicks with any button but the left, are ignored and
			// leave the selection as it was.
			if(panel == null || e.Button != MouseButtons.Left)
				return;

			// The previous selection is reset first, so at most one cell stays selected.
			if(m_SelectedPanel != null && m_SelectedPanel != panel)
				m_SelectedPanel.PanelState = PanelState.psNormal;

			// A click selects the cell, or unselects it when it is already selected.
			panel.PanelState = panel.TogglePanelState();
			// Only a cell whose new state is psTrackSelected becomes the selection; any other
			// result leaves no selection.
			m_SelectedPanel = panel.PanelState == PanelState.psTrackSelected ? panel : null;
			RedrawPanels();

			// Raised on every accepted click, including one that unselects.
			if(SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			foreach(SelectorPanel panel in m_Panels)
			{
				// A cell paints at its own origin.
				GraphicsState state = e.Graphics.Save();
				e.Graphics.TranslateTransform(panel.Position.X, panel.Position.Y);
				panel.PanelPaint(e.Graphics);
				// Restore undoes the translation; without it each cell's offset would add to the
				// one before.
				e.Graphics.Restore(state);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				foreach(object panel in m_Panels)
				{
					IDisposable disposable = panel as IDisposable;
					if(disposable != null)
						disposable.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		void LayoutPanels()
		{
			// Columns are the client width divided by CellSize, at least 1. A width of 100 with
			// CellSize 24 gives 4 columns, so cell 5 goes to column 5 % 4 = 1, row 5 / 4 = 1, at
			// (24, 24).
			int columns = Math.Max(1, ClientSize.Width / CellSize);
			for(int i = 0; i < m_Panels.Count; i++)
			{
				SelectorPanel panel = (SelectorPanel)m_Panels[i];
				panel.Position = new Rectangle(i % columns * CellSize, i / columns * CellSize, CellSize, CellSize);
				panel.Invalidate();
			}
			Invalidate();
		}

		/// <summary>
		/// The hovered cell takes its upgraded track state. Every other cell loses tracking:
		/// psTrack becomes psNormal and psTrackSelected becomes psSelected, while psNormal and
		/// psSelected stay as they are. Null, as passed by OnMouseLeave, clears tracking
		/// everywhere.
		/// </summary>
		void Track(SelectorPanel hotPanel)
		{
			foreach(SelectorPanel panel in m_Panels)
			{
				if(panel == hotPanel)
					panel.PanelState = panel.UpgradedTrackState();
				else if(panel.PanelState == PanelState.psTrack)
					panel.PanelState = PanelState.psNormal;
				else if(panel.PanelState == PanelState.psTrackSelected)
					panel.PanelState = PanelState.psSelected;
			}
			RedrawPanels();
		}

		void RedrawPanels()
		{
			// Invalidates each flagged cell by its InflatedPosition rectangle rather than the
			// whole control.
			foreach(SelectorPanel panel in m_Panels)
			{
				if(panel.NeedsRedraw)
					Invalidate(panel.InflatedPosition);
			}
		}

		ArrayList m_Panels;
		/// <summary>
		/// Null when no cell is selected.
		/// </summary>
		SelectorPanel m_SelectedPanel;
	}
}
