using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// The GDI+ device: it paints on the Graphics it is attached to, through its painter. Building
	/// one needs no display; it paints only while attached.
	/// </summary>
	public abstract class l11lIlIIll : NGraphicsDevice, INLengthConverterProvider
	{
		protected l11lIlIIll()
		{
			m_Painter = new l111IlIl1I(this);
			m_ReusablePath = new GraphicsPath();
		}

		public void Attach(Graphics g)
		{
			m_Graphics = g;
		}

		public void Detach()
		{
			m_Graphics = null;
		}

		public l111IlIl1I Painter
		{
			get
			{
				return m_Painter;
			}
		}

		/// <summary>
		/// One path shared by every shape painted on this device; a user resets it first and holds
		/// it no longer than its paint call.
		/// </summary>
		public GraphicsPath ReusableGraphicsPath
		{
			get
			{
				return m_ReusablePath;
			}
		}

		/// <summary>
		/// Converts at the attached Graphics' horizontal resolution, or 96 dpi when detached.
		/// </summary>
		public NLengthConverter LengthConverter
		{
			get
			{
				return new NLengthConverter(m_Graphics == null ? 96f : m_Graphics.DpiX);
			}
		}

		internal Graphics m_Graphics;
		internal l111IlIl1I m_Painter;
		internal GraphicsPath m_ReusablePath;
	}
}
