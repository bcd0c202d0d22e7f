// Stand-in for the rich-text engine's layout and render context (see README).
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Nevron.GraphicsCore.Text.View
{
	public class l1lI1l1l1l
	{
		public l1lI1l1l1l(l11lIlIIll device)
		{
			m_Device = device;
		}

		public bool DisplayNonVisibleAtoms { get; set; }

		/// <summary>Painting is clipped to this rectangle when it has an area.</summary>
		public NRectangleF ClipRect { get; set; }

		/// <summary>The device's Graphics, or a 1x1 bitmap's one to measure with while it is detached.</summary>
		internal Graphics Graphics
		{
			get
			{
				if (m_Device.m_Graphics != null)
					return m_Device.m_Graphics;
				if (s_MeasureGraphics == null)
					s_MeasureGraphics = Graphics.FromImage(new Bitmap(1, 1, PixelFormat.Format32bppArgb));
				return s_MeasureGraphics;
			}
		}

		internal l11lIlIIll m_Device;
		static Graphics s_MeasureGraphics;
	}
}
