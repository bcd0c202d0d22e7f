using System;
using System.Collections;
using System.Drawing;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// Named colours (a theme fills one); a name never set reads as Color.Empty.
	/// </summary>
	[Serializable]
	public class NColorTable
	{
		public Color this[string name]
		{
			get
			{
				object c = m_Colors[name];
				return c == null ? Color.Empty : (Color)c;
			}
			set
			{
				m_Colors[name] = value;
			}
		}

		internal Hashtable m_Colors = new Hashtable();
	}
}
