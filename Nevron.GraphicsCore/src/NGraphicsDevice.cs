using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// A device that paints with the styles currently set on it; a null style paints nothing of
	/// its kind (no fill, no outline).
	/// </summary>
	public abstract class NGraphicsDevice
	{
		public NFillStyle FillStyle { get; set; }
		public NStrokeStyle StrokeStyle { get; set; }
		public NStringFormatStyle StringFormatStyle { get; set; }
	}
}
