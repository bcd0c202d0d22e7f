/*
 * Four named ways a numeric value may be formatted.
 */
namespace Nevron.Utility
{
	public enum NumericValueFormat
	{
		General,
		Scientific,
		Percent,
		Currency
	}
}
