namespace Nevron.GraphicsCore
{
	public enum CursorType
	{
		Default,
		Hand
	}
}
