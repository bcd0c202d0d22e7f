/*
 * Cursor kinds that can be requested; Hand is the only one defined.
 */
namespace Nevron.GraphicsCore
{
	public enum CursorType
	{
		Hand
	}
}
