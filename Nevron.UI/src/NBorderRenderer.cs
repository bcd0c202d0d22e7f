using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.UI
{
	/// <summary>
	/// This class provides methods for drawing borders with varying appearance. All drawing
	/// occurs in the specified graphics object bounded by the specified rectangle.
	/// </summary>
	public sealed class NBorderRenderer
	{
		#region Constructrs

		private NBorderRenderer()
		{ 
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// One pixel wide outline that fills r exactly.
		/// </summary>
		public static void DrawFlatBorder(Graphics g, 
			Rectangle r,
			Color c)
		{
			Pen pen = new Pen(c);

			// DrawRectangle covers Width+1 by Height+1 pixels, so one is subtracted to stay inside
			// r; for r of 10 by 10 the edges land on 0 and 9.
			r.Width -= 1;
			r.Height -= 1;
			g.DrawRectangle(pen, r);

			pen.Dispose();
		}
		public static void DrawLightRaisedBorder(Graphics g, 
			Rectangle r,
			Color light,
			Color dark)
		{
			// Light on left and top, dark on bottom and right; the light lines stop one pixel
			// short so the dark corners are drawn over them.
			r.Width -= 1;
			r.Height -= 1;

			Pen pen = new Pen(light);
			g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom - 1); // left line
			g.DrawLine(pen, r.Left, r.Top, r.Right - 1, r.Top); // top line
			pen.Color = dark;
			g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom); // bottom line
			g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom - 1); // right line

			pen.Dispose();
		}
		public static void DrawLightSunkenBorder(Graphics g, 
			Rectangle r,
			Color light,
			Color dark)
		{
			// Same layout as the raised border with the light and dark colors swapped.
			r.Width -= 1;
			r.Height -= 1;

			Pen pen = new Pen(dark);
			g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom - 1); // left line
			g.DrawLine(pen, r.Left, r.Top, r.Right - 1, r.Top); // top line
			pen.Color = light;
			g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom); // bottom line
			g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom - 1); // right line

			pen.Dispose();
		}
		/// <summary>
		/// Two nested one pixel frames: outer lightLight and darkDark, inner light and dark. The
		/// inner lines are inset by one pixel, so r should be at least 4 by 4.
		/// </summary>
		public static void DrawRaisedBorder(Graphics g, 
			Rectangle r,
			Color light, 
			Color lightLight, 
			Color dark, 
			Color darkDark)
		{
			r.Width -= 1;
			r.Height -= 1;

			int left = r.Left;
			int top = r.Top;
			int right = r.Right;
			int bottom = r.Bottom;

			Pen pen = new Pen(lightLight);

			g.DrawLine(pen, left, top, left, bottom - 1); // outer left line
			g.DrawLine(pen, left + 1, top, right - 1, top); // outer top line
			pen.Color = darkDark;
			g.DrawLine(pen, right, top, right, bottom - 1); // outer right line
			g.DrawLine(pen, left, bottom, right, bottom); // outer bottom line

			pen.Color = light;
			g.DrawLine(pen, left + 1, top + 1, left + 1, bottom - 2); // inner left line
			g.DrawLine(pen, left + 2, top + 1, right - 2, top + 1); // inner top line
			pen.Color = dark;
			g.DrawLine(pen, left + 1, bottom - 1, right - 1, bottom - 1); // inner bottom line
			g.DrawLine(pen, right - 1, top + 1, right - 1, bottom - 2); // inner right line

			pen.Dispose();
		}
		/// <summary>
		/// Reverse of the raised border: dark and darkDark top left, lightLight and light bottom
		/// right.
		/// </summary>
		public static void DrawSunkenBorder(Graphics g, 
			Rectangle r,
			Color light, 
			Color lightLight, 
			Color dark, 
			Color darkDark)
		{
			r.Width -= 1;
			r.Height -= 1;

			int left = r.Left;
			int top = r.Top;
			int right = r.Right;
			int bottom = r.Bottom;

			Pen pen = new Pen(dark);

			g.DrawLine(pen, left, top, left, bottom - 1); // outer left line
			g.DrawLine(pen, left + 1, top, right - 1, top); // outer top line
			pen.Color = lightLight;
			g.DrawLine(pen, right, top, right, bottom - 1); // outer right line
			g.DrawLine(pen, left, bottom, right, bottom); // outer bottom line

			pen.Color = darkDark;
			g.DrawLine(pen, left + 1, top + 1, left + 1, bottom - 2); // inner left line
			g.DrawLine(pen, left + 2, top + 1, right - 2, top + 1); // inner top line
			pen.Color = light;
			g.DrawLine(pen, left + 1, bottom - 1, right - 1, bottom - 1); // inner bottom line
			g.DrawLine(pen, right - 1, top + 1, right - 1, bottom - 2); // inner right line

			pen.Dispose();
		}
		public static void DrawEtchedBorder(Graphics g, 
			Rectangle r,
			Color light, 
			Color lightLight, 
			Color dark, 
			Color darkDark)
		{
			// An etched groove: a sunken outer frame (dark, lightLight) around a raised inner one
			// (lightLight, dark).
			DrawSunkenBorder(g, r, dark, lightLight, dark, lightLight);
		}
		/// <summary>
		/// Default and Flat both draw a flat border in baseColor; an unknown style draws nothing.
		/// </summary>
		public static void DrawBorder3D(Graphics g, 
			BorderStyle3D style, 
			Rectangle r,
			Color baseColor,
			Color light, 
			Color lightLight, 
			Color dark, 
			Color darkDark)
		{
			switch (style)
			{
				case BorderStyle3D.Default:
				case BorderStyle3D.Flat:
					DrawFlatBorder(g, r, baseColor);
					break;
				case BorderStyle3D.RaisedInner:
					DrawLightRaisedBorder(g, r, light, dark);
					break;
				case BorderStyle3D.RaisedOuter:
					DrawLightRaisedBorder(g, r, lightLight, darkDark);
					break;
				case BorderStyle3D.SunkenInner:
					// The inner and outer light pairs mix light with dark and lightLight with
					// darkDark differently from the raised pairs.
					DrawLightSunkenBorder(g, r, light, darkDark);
					break;
				case BorderStyle3D.SunkenOuter:
					DrawLightSunkenBorder(g, r, lightLight, dark);
					break;			
				case BorderStyle3D.Raised:
					DrawRaisedBorder(g, r, light, lightLight, dark, darkDark);
					break;			
				case BorderStyle3D.Sunken:
					DrawSunkenBorder(g, r, light, lightLight, dark, darkDark);
					break;
				case BorderStyle3D.Etched:
					DrawEtchedBorder(g, r, light, lightLight, dark, darkDark);
					break;
			}
		}

		#endregion
		
		#region Public Methods

		/// <summary>
		/// Dotted one pixel rectangle. The graphics state is saved so the clip and smoothing
		/// changes are undone before returning.
		/// </summary>
		public static void DrawFocusRect(Graphics g, Rectangle r, Color c)
		{	
			Pen pen = new Pen(c);
			pen.DashStyle = DashStyle.Dot; 
			GraphicsState state = g.Save();
			
			Rectangle clipRect = r;
			// The clip is one pixel larger on every side so the right and bottom edges, drawn one
			// pixel past r, are not cut off.
			clipRect.Inflate(1, 1); 
			g.SmoothingMode = SmoothingMode.None;
			g.SetClip(clipRect);
			g.DrawRectangle(pen, r);

			g.Restore(state);
			pen.Dispose();
		}

		#endregion
	}
}
