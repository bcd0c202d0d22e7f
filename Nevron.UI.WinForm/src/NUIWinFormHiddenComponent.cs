/*
 * Component hidden from editor browsing that adds nothing to its base class.
 */
using System.ComponentModel;
using Nevron.Utility;

namespace Nevron.UI.WinForm
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NUIWinFormHiddenComponent : lII11I1I
	{
		public NUIWinFormHiddenComponent() : base()
		{
		}
	}
}
