using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
	/// <summary>
	/// The WinForms view of a drawing document: it paints the grid, the document's shapes,
	/// connectors and labels and the selection with System.Drawing, scrolls over the document's
	/// bounds, and selects the shape clicked (Ctrl or Shift adds it to the selection).
	/// </summary>
	public class NDrawingView : NView
	{
		public NDrawingView()
		{
			m_Grid = new NGrid();
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
			AutoScroll = true;
		}

		[Browsable(false)]
		public NGrid Grid
		{
			get { return m_Grid; }
		}
		/// <summary>
		/// Shows the outcome of an operation on the selection: the view is refreshed, and a
		/// failed operation shows its error.
		/// </summary>
		public virtual void ProcessTransactionResult(NTransactionResult result)
		{
			if(result == null)
				return;
			if(!result.Succeeded)
				MessageBox.Show(this, result.Error, result.Description, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			SmartRefresh();
		}
		public override void SmartRefresh()
		{
			NDrawingDocument document = this.Document as NDrawingDocument;
			if(document != null)
				AutoScrollMinSize = new Size((int)Math.Ceiling(document.Bounds.Right), (int)Math.Ceiling(document.Bounds.Bottom));
			base.SmartRefresh();
			Update();
		}
		/// <summary>
		/// The shapes of all layers, bottom first.
		/// </summary>
		internal NShape[] GetShapes()
		{
			return NShapePainter.GetShapes(this.Document);
		}
		/// <summary>
		/// The topmost shape at the scene point: a 2D shape whose bounds hold it, or a line
		/// passing within 3 units of it; null if none.
		/// </summary>
		internal NShape HitTest(NPointF point)
		{
			NShape[] shapes = GetShapes();
			for(int i = shapes.Length - 1; i >= 0; i--)
			{
				NRectangleF b = shapes[i].Bounds;
				if(point.X >= b.X - 3 && point.X <= b.Right + 3 && point.Y >= b.Y - 3 && point.Y <= b.Bottom + 3 &&
					(!shapes[i].Is1D || NearLine(((NLineShape)shapes[i]).Points, point)))
					return shapes[i];
			}
			return null;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			RectangleF area = new RectangleF(e.ClipRectangle.X - AutoScrollPosition.X, e.ClipRectangle.Y - AutoScrollPosition.Y, e.ClipRectangle.Width, e.ClipRectangle.Height);
			m_Grid.Paint(g, area);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			NShapePainter.Paint(g, GetShapes());

			INNode anchor = this.Selection.AnchorNode;
			foreach(object node in this.Selection.Nodes)
			{
				NShape shape = node as NShape;
				if(shape == null)
					continue;
				RectangleF r = shape.Bounds.ToRectangleF();
				using(Pen pen = new Pen(node == anchor ? Color.Red : Color.RoyalBlue))
				{
					pen.DashStyle = DashStyle.Dash;
					g.DrawRectangle(pen, r.X - 2, r.Y - 2, r.Width + 4, r.Height + 4);
				}
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(e.Button != MouseButtons.Left || this.Document == null)
				return;
			NShape shape = HitTest(new NPointF(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y));
			NNodeList nodes = this.Selection.Nodes;
			if((ModifierKeys & (Keys.Control | Keys.Shift)) == 0)
				nodes.Clear();
			if(shape != null && nodes.Contains(shape))
				nodes.Remove(shape);
			else if(shape != null)
				this.Selection.Select(shape);
			Invalidate();
		}

		private static bool NearLine(NPointF[] points, NPointF p)
		{
			for(int i = 1; i < points.Length; i++)
			{
				float dx = points[i].X - points[i - 1].X, dy = points[i].Y - points[i - 1].Y;
				float len = dx * dx + dy * dy;
				float t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - points[i - 1].X) * dx + (p.Y - points[i - 1].Y) * dy) / len));
				float x = points[i - 1].X + t * dx - p.X, y = points[i - 1].Y + t * dy - p.Y;
				if(x * x + y * y <= 9)
					return true;
			}
			return false;
		}

		internal NGrid m_Grid;
	}
}
