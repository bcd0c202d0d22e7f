/*
 * CreateStringFormat returns a new copy of StringFormat.GenericTypographic, which the caller must
 * dispose.
 */
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public class NStringFormatStyle
	{
		public StringFormat CreateStringFormat()
		{
			return new StringFormat(StringFormat.GenericTypographic);
		}
	}
}
