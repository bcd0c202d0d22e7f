/*
 * Ways a date or time value can be formatted: short date, full date, time only, or date and time.
 */
namespace Nevron.Utility
{
	public enum DateTimeValueFormat
	{
		ShortDate,
		FullDate,
		Time,
		DateTime
	}
}
