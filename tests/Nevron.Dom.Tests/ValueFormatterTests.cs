using System;
using System.Globalization;
using Nevron.Dom;
using Nevron.Utility;
using Xunit;

namespace Nevron.Dom.Tests
{
	public class ValueFormatterTests
	{
		static string Format(NValueFormatter formatter, object value)
		{
			formatter.CultureInfo = CultureInfo.InvariantCulture;
			return formatter.FormatValue(value);
		}

		[Fact]
		public void NumericFormatsGeneralScientificPercentCurrencyAndCustom()
		{
			Assert.Equal("1234.5", Format(new NNumericValueFormatter(NumericValueFormat.General), 1234.5));
			Assert.Equal("1.234500E+003", Format(new NNumericValueFormatter(NumericValueFormat.Scientific), 1234.5));
			Assert.Equal("25.00 %", Format(new NNumericValueFormatter(NumericValueFormat.Percent), 0.25));
			Assert.Equal("¤1,234.50", Format(new NNumericValueFormatter(NumericValueFormat.Currency), 1234.5));
			Assert.Equal("0012.30", Format(new NNumericValueFormatter("0000.00"), 12.3m));
		}

		[Fact]
		public void DateTimeFormatsAnOleAutomationDate()
		{
			double oa = new DateTime(2004, 3, 5, 14, 30, 0).ToOADate();

			Assert.Equal("03/05/2004", Format(new NDateTimeValueFormatter(DateTimeValueFormat.ShortDate), oa));
			Assert.Equal("Friday, 05 March 2004", Format(new NDateTimeValueFormatter(DateTimeValueFormat.FullDate), oa));
			Assert.Equal("14:30", Format(new NDateTimeValueFormatter(DateTimeValueFormat.Time), oa));
			Assert.Equal("Friday, 05 March 2004 14:30", Format(new NDateTimeValueFormatter(DateTimeValueFormat.DateTime), oa));
		}
	}
}
