namespace Nevron.GraphicsCore
{
	/// <summary>
	/// The direction of a gradient: Horizontal runs left to right, Vertical top to bottom,
	/// DiagonalUp bottom-left to top-right.
	/// </summary>
	public enum GradientStyle
	{
		Horizontal,
		Vertical,
		DiagonalUp
	}
}
