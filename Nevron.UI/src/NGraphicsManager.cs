using System.Windows.Forms;

namespace Nevron.UI
{
	/// <summary>
	/// This class manages the internal behavior of Nevron.UI in relation to the
	/// underlying GDI renderer.
	/// </summary>
	public sealed class NGraphicsManager
	{
		#region Constructor

		private NGraphicsManager()
		{ 
		}

		#endregion

		#region Public Static Fields

		/// <summary>
		/// One options object is shared by the whole library.
		/// </summary>
		public static readonly NGraphicsOptions GraphicsOptions = new NGraphicsOptions();

		#endregion
	}
}
