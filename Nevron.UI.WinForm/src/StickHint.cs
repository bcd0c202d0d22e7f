/*
 * Enumerates three hint values, None, Move and Size, numbered zero to two.
 */
namespace Nevron.UI.WinForm
{
	public enum StickHint
	{
		None = 0,
		Move = 1,
		Size = 2,
	}
}
