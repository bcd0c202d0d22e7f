using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public class NFontStyle
	{
		public NFontStyle(string name, float emSize) : this(name, emSize, FontStyle.Regular)
		{
		}

		public NFontStyle(string name, float emSize, FontStyle style)
		{
			Name = name;
			EmSize = emSize;
			// FontStyleEx keeps the GDI+ bit values, so the cast maps style for style.
			Style = (FontStyleEx)style;
		}

		public string Name { get; set; }
		/// <summary>The size in points.</summary>
		public float EmSize { get; set; }
		public FontStyleEx Style { get; set; }

		public Font CreateFont()
		{
			return new Font(Name, EmSize, (FontStyle)Style, GraphicsUnit.Point);
		}
	}
}
