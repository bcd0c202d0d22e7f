using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// The styles an object is painted with; an unset style is null.
	/// </summary>
	[Serializable]
	public class NStyle
	{
		public NFillStyle FillStyle { get; set; }
		public NStrokeStyle StrokeStyle { get; set; }
		public NTextStyle TextStyle { get; set; }
		public NShadowStyle ShadowStyle { get; set; }
		public NInteractivityStyle InteractivityStyle { get; set; }
	}
}
