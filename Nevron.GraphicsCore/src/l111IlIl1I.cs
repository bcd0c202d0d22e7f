using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// The painter of a GDI+ device: fills with the device's FillStyle, then outlines with its
	/// StrokeStyle (width converted to pixels at the device resolution). Lines are only stroked.
	/// </summary>
	public class l111IlIl1I
	{
		public l111IlIl1I(l11lIlIIll device)
		{
			m_Device = device;
		}

		public void PaintPath(GraphicsPath path)
		{
			Graphics g = m_Device.m_Graphics;
			if (m_Device.FillStyle != null)
			{
				m_Device.FillStyle.Fill(g, path);
			}

			using (Pen pen = CreatePen())
			{
				if (pen != null)
					g.DrawPath(pen, path);
			}
		}

		public void PaintPolygon(NPointF[] points)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				path.AddPolygon(NPointFList.ToPointFArray(points));
				PaintPath(path);
			}
		}

		public void PaintRectangle(NRectangleF rect)
		{
			Graphics g = m_Device.m_Graphics;
			if (m_Device.FillStyle != null)
			{
				m_Device.FillStyle.Fill(g, rect.ToRectangleF());
			}

			using (Pen pen = CreatePen())
			{
				if (pen != null)
					g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			}
		}

		public void PaintLine(NPointF p1, NPointF p2)
		{
			using (Pen pen = CreatePen())
			{
				if (pen != null)
					m_Device.m_Graphics.DrawLine(pen, p1.X, p1.Y, p2.X, p2.Y);
			}
		}

		Pen CreatePen()
		{
			NStrokeStyle stroke = m_Device.StrokeStyle;
			if (stroke == null)
				return null;

			return stroke.CreatePen(m_Device.LengthConverter.ConvertNLengthToPixels(stroke.Width));
		}

		internal l11lIlIIll m_Device;
	}
}
