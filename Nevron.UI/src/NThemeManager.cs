using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// Gives the theme elements fall back to (never null) and screen information.
	/// </summary>
	public sealed class NThemeManager
	{
		public static readonly NThemeManager Instance = new NThemeManager();

		INTheme m_DefaultTheme = new NTheme();

		private NThemeManager()
		{
		}

		/// <summary>
		/// The theme of elements that have none of their own.
		/// </summary>
		public INTheme DefaultTheme
		{
			get { return m_DefaultTheme; }
		}

		public Rectangle ScreenRectangle
		{
			get { return Screen.PrimaryScreen.Bounds; }
		}
	}
}
