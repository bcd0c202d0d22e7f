namespace Nevron.GraphicsCore
{
	/// <summary>
	/// Variant1 goes from the begin colour to the end colour; Variant4 goes end-begin-end, with the
	/// turn in the middle.
	/// </summary>
	public enum GradientVariant
	{
		Variant1,
		Variant4
	}
}
