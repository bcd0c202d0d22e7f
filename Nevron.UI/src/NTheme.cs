using System;

namespace Nevron.UI
{
	/// <summary>
	/// The built-in theme: no styles, and the System.Drawing renderer for every class.
	/// </summary>
	public class NTheme : INTheme
	{
		/// <summary>
		/// The renderer used when a theme has none for an element's class.
		/// </summary>
		public static readonly INUIRenderer DefaultRenderer = new NThemeRenderer();

		public virtual NUIStyle GetStyle(NPartStateInfo info)
		{
			return null;
		}

		public virtual INUIRenderer GetRenderer(int classId)
		{
			return DefaultRenderer;
		}
	}
}
