using System;
using System.Drawing;

namespace Nevron.Utility
{
	/// <summary>
	/// Takes the HDC of a Graphics for GDI calls and
	/// gives it back on Dispose.
	/// </summary>
	public class NHdcWrapper : IDisposable
	{
		Graphics m_Graphics;
		IntPtr m_Hdc;

		public NHdcWrapper(Graphics g)
		{
			m_Graphics = g;
		}

		public IntPtr GetHdc()
		{
			if (m_Hdc == IntPtr.Zero)
				m_Hdc = m_Graphics.GetHdc();
			return m_Hdc;
		}

		public void Dispose()
		{
			if (m_Hdc == IntPtr.Zero)
				return;
			m_Graphics.ReleaseHdc(m_Hdc);
			m_Hdc = IntPtr.Zero;
		}
	}
}
