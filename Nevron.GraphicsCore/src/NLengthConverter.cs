using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// Turns lengths into device pixels at the device resolution. A relative length is taken of the
	/// parent length given (none: 0).
	/// </summary>
	public class NLengthConverter
	{
		public NLengthConverter(float dpi)
		{
			m_Converter = new NMeasurementUnitConverter(dpi, dpi);
		}

		public float ConvertNLengthToPixels(NLength length)
		{
			return ConvertNLengthToPixels(length, 0);
		}

		public float ConvertNLengthToPixels(NLength length, float parentPixels)
		{
			NRelativeUnit relative = length.MeasurementUnit as NRelativeUnit;
			if (relative != null)
				return relative.ToParentFraction(length.Value) * parentPixels;

			return m_Converter.ConvertX(length.MeasurementUnit, NGraphicsUnit.Pixel, length.Value);
		}

		internal NMeasurementUnitConverter m_Converter;
	}
}
