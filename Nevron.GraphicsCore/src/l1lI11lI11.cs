using System.Drawing;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// The GDI+ device that shows the Graphics it is attached to.
	/// </summary>
	public class l1lI11lI11 : l11lIlIIll
	{
		public Graphics Graphics
		{
			get
			{
				return m_Graphics;
			}
		}
	}
}
