namespace Nevron.GraphicsCore
{
	/// <summary>
	/// Variant1 goes from the begin colour to the end colour, Variant2 the other way; Variant3 goes
	/// begin-end-begin and Variant4 end-begin-end, with the turn in the middle.
	/// </summary>
	public enum GradientVariant
	{
		Variant1,
		Variant2,
		Variant3,
		Variant4
	}
}
