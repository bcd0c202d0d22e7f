/*
 * Turns any value into a display string.
 */
namespace Nevron.Dom
{
	public interface INValueFormatter
	{
		string FormatValue(object value);
	}
}
