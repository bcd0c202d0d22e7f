namespace Nevron.UI.WinForm
{
	/// <summary>
	/// The options a sticky object wrapper keeps for the object it wraps (INStickyObjectWrapper).
	/// No file reads any option yet.
	/// </summary>
	public class NStickyOptions
	{
	}
}
