namespace Nevron.GraphicsCore
{
	/// <summary>
	/// A GDI+ surface and the device that paints on it (attach the device to a Graphics to paint).
	/// </summary>
	public class NAbstractGdiRenderSurface
	{
		public NAbstractGdiRenderSurface()
		{
			m_Device = new l1lI11lI11();
		}

		public NGraphicsDevice Device
		{
			get
			{
				return m_Device;
			}
		}

		internal l1lI11lI11 m_Device;
	}
}
