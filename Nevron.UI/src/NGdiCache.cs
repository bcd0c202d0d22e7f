/*
 * Holds process-wide GDI+ objects that painting code reuses instead of creating new ones for each
 * paint. The static constructor creates the render surface and takes its Device, fills the
 * readonly gradient blends, then calls Initialize. Initialize builds the mutable shared pen, brush
 * and string formats, a measurement Graphics and, on Windows NT, a GDI halftone pattern brush.
 * Because the pen and brush are shared, each user sets their Color before drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Nevron.GraphicsCore;
using Nevron.Utility;

namespace Nevron.UI
{
	/// <summary>
	/// This is a utility class that contains references to commonly used GDI objects. This is done in order to avoid creation of a new object for each paint operation. 
	/// </summary>
	public sealed class NGdiCache
	{
		#region Constructor

		private NGdiCache()
		{ 
		}
		
		static NGdiCache()
		{
			RenderSurface = new NAbstractGdiRenderSurface();
			// Device has to be assigned before Initialize runs, because Initialize writes
			// Device.StringFormatStyle.
			Device = (l11lIlIIll)RenderSurface.Device;
	
			VistaBlend = new Blend();
			// Position 0.45 appears twice, so the factor jumps from 0.5 to 1 at that point, which
			// gives a hard step in the gradient instead of a smooth ramp.
			VistaBlend.Positions = new float[] {0.000000F, 0.450000F, 0.450000F, 1.000000F};
			VistaBlend.Factors = new float[] {0.000000F, 0.5F, 1.000000F,0.050000F};

			AeroBlend = new Blend();
			AeroBlend.Positions = new float[] {0.000000F, 0.450000F, 0.450000F, 1.000000F};
			AeroBlend.Factors = new float[] {0.15f, 0.5f + 0.25f, 1.000000F, 1.000000F};

			TubeBlend = new Blend();
			TubeBlend.Positions = new float[] {0.000000F, 0.3f, 0.7f, 1.000000F};
			TubeBlend.Factors = new float[] {0.2f, 1.0f, 1f, 0.2f};

			GlassBlend = new Blend();
			GlassBlend.Positions = new float[] {0.000000F, 0.4f, 0.8f, 1.000000F};
			GlassBlend.Factors = new float[] {0.0f, 0, 0.5f, 1f};

			GlassBlendTop = new Blend();
			GlassBlendTop.Positions = new float[] {0.000000F, 0.4f, 0.8f, 1.000000F};
			GlassBlendTop.Factors = new float[] {0.0f, 0, 0.3f, 1f};

			Initialize();
		}

		#endregion

		#region Static Methods

		internal static void Initialize()
		{
			// After the first call succeeds, later calls do nothing, including the one from the
			// static constructor.
			if(m_Initialized)
				return;

			// initialize fields
			Device.StringFormatStyle = new NStringFormatStyle();
			SharedBrush = new SolidBrush(Color.Black);
			SharedPen = new Pen(Color.Black);
			ImageAttributes = new ImageAttributes();

			// string formats
			GenericDefaultStringFormat = StringFormat.GenericDefault;
			GenericTypographicStringFormat = StringFormat.GenericTypographic;
			MeasurementStringFormat = new StringFormat();
			MeasurementStringFormat.Alignment = StringAlignment.Center;
			MeasurementStringFormat.LineAlignment = StringAlignment.Center;
			MeasurementStringFormat.FormatFlags |= StringFormatFlags.NoFontFallback;

			// measurement graphics
			Bitmap bitmap = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
			// A Graphics needs a backing image, and a 1x1 ARGB bitmap gives one for measuring text
			// without any window.
			MeasurementGraphics = Graphics.FromImage(bitmap);
			
			// init halftone brush (a GDI brush: Windows only)
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
				InitializeHalfToneBrush();

			// set initialized to prevent further initialization calls
			m_Initialized = true;
		}

		internal static void InitializeHalfToneBrush()
		{
			Bitmap bmp = new Bitmap(8,8,PixelFormat.Format32bppArgb);

			Color c1 = Color.FromArgb(255, 255, 255, 255);
			Color c2 = Color.FromArgb(255, 0, 0, 0);

			bool useFirst = true;

			// Builds a checkerboard: useFirst flips after every pixel and again at the end of each
			// row. Row 0 starts white and after 8 flips is back to white, so the extra flip makes
			// row 1 start black.
			for(int i = 0; i < 8; i++)
			{
				for(int j = 0; j < 8; j++)
				{
					bmp.SetPixel(i, j, useFirst ? c1 : c2);
					useFirst = !useFirst;
				}
				useFirst = !useFirst;
			}

			// The pixels go into a GDI bitmap handle before the managed bitmap is disposed. The
			// handle is deleted once the pattern brush has been created from it.
			IntPtr hBitmap = bmp.GetHbitmap();
			bmp.Dispose();

			NGdi32.LOGBRUSH brushInfo = new NGdi32.LOGBRUSH();
			brushInfo.lbStyle = NGdi32.BS_PATTERN;
			brushInfo.lbHatch = (uint)hBitmap;

			HalfToneBrush = Nevron.Utility.NGdi32.CreateBrushIndirect(ref brushInfo);

			Nevron.Utility.NGdi32.DeleteObject(hBitmap);			
		}
		#endregion

		#region Public Static Fields
		/// <summary>
		/// The pen and brush keep whatever Color and Width the last caller set, so every user must
		/// set them before drawing.
		/// </summary>
		public static SolidBrush  SharedBrush;
		public static Pen SharedPen;
		public static ImageAttributes ImageAttributes;
		public static ColorMatrix AlphaMatrix;
		public static StringFormat GenericDefaultStringFormat;
		public static StringFormat GenericTypographicStringFormat;
		public static StringFormat MeasurementStringFormat;
		public static StringFormat SharedStringFormat;
		public static Graphics MeasurementGraphics;
		/// <summary>
		/// Stays IntPtr.Zero when the platform is not Win32NT.
		/// </summary>
		public static IntPtr HalfToneBrush;
		public static readonly NAbstractGdiRenderSurface RenderSurface;
		public static readonly l11lIlIIll Device;

		public static readonly Blend VistaBlend;
		public static readonly Blend AeroBlend;
		public static readonly Blend TubeBlend;
		public static readonly Blend GlassBlend;
		public static readonly Blend GlassBlendTop;

		#endregion

		#region Private Static Fields

		/// <summary>
		/// Stays false until Initialize has finished once.
		/// </summary>
		static bool m_Initialized;

		#endregion
	}
}
