using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
	/// <summary>
	/// Paints shapes with System.Drawing, in scene coordinates: lines and connectors first, then
	/// the 2D shapes over their ends, each filled with its fill style (white by default), outlined
	/// with its stroke style (black) and with its default label centred in it. The WinForm and the
	/// web drawing views paint through it.
	/// </summary>
	public static class NShapePainter
	{
		public static void Paint(Graphics g, ICollection shapes)
		{
			foreach(NShape shape in shapes)
			{
				NLineShape line = shape as NLineShape;
				if(line == null)
					continue;
				NPointF[] points = line.Points;
				PointF[] gdiPoints = new PointF[points.Length];
				for(int i = 0; i < points.Length; i++)
					gdiPoints[i] = new PointF(points[i].X, points[i].Y);
				using(Pen pen = CreatePen(shape.Style))
					g.DrawLines(pen, gdiPoints);
			}
			foreach(NShape shape in shapes)
			{
				if(shape.Is1D)
					continue;
				RectangleF r = shape.Bounds.ToRectangleF();
				NStyle style = shape.Style;
				(style.FillStyle != null ? style.FillStyle : new NColorFillStyle(Color.White)).Fill(g, r);
				using(Pen pen = CreatePen(style))
					g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);

				string text = GetText(shape);
				if(text == null)
					continue;
				NTextStyle textStyle = style.TextStyle != null ? style.TextStyle : new NTextStyle();
				using(Font font = textStyle.FontStyle.CreateFont())
				using(Brush brush = textStyle.FillStyle.CreateBrush(r))
				using(StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					g.DrawString(text, font, brush, r, format);
				}
			}
		}
		/// <summary>
		/// The shapes of all the document's layers, bottom first.
		/// </summary>
		public static NShape[] GetShapes(NDocument document)
		{
			ArrayList shapes = new ArrayList();
			for(int i = 0; document != null && i < document.ChildrenCount(null); i++)
			{
				NLayer layer = document.GetChildAt(i) as NLayer;
				if(layer != null)
					shapes.AddRange(layer.Children(null));
			}
			return (NShape[])shapes.ToArray(typeof(NShape));
		}
		/// <summary>
		/// The shape's default label text, or null.
		/// </summary>
		public static string GetText(NShape shape)
		{
			NLabel label = shape.Labels == null ? null : shape.Labels.DefaultLabel;
			return label == null || string.IsNullOrEmpty(label.Text) ? null : label.Text;
		}
		/// <summary>
		/// A square picture of the shape, scaled to fit with a one pixel margin.
		/// </summary>
		public static Bitmap CreateThumbnail(NShape shape, int size)
		{
			Bitmap bitmap = new Bitmap(size, size);
			using(Graphics g = Graphics.FromImage(bitmap))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				NRectangleF b = shape.Bounds;
				float scale = (size - 2) / Math.Max(1, Math.Max(b.Width, b.Height));
				g.TranslateTransform(size / 2f, size / 2f);
				g.ScaleTransform(scale, scale);
				g.TranslateTransform(-b.Center.X, -b.Center.Y);
				Paint(g, new NShape[] { shape });
			}
			return bitmap;
		}
		private static Pen CreatePen(NStyle style)
		{
			NStrokeStyle stroke = style.StrokeStyle != null ? style.StrokeStyle : new NStrokeStyle();
			return stroke.CreatePen(stroke.Width.Value);
		}
	}
}
