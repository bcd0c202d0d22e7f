/*
 * Font style flags that combine bitwise; Regular is zero, meaning no flag is set.
 */
using System;

namespace Nevron.GraphicsCore
{
	[Flags]
	public enum FontStyleEx
	{
		Regular = 0,
		Bold = 1,
		Italic = 2,
		Underline = 4,
		Strikethrough = 8
	}
}
