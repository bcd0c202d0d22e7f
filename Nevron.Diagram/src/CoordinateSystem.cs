namespace Nevron.Diagram
{
	/// <summary>
	/// How NShape.Reposition reads its point: Pin moves the pin point there, Scene the top-left
	/// corner of the bounds.
	/// </summary>
	public enum CoordinateSystem
	{
		Scene,
		Pin
	}
}
