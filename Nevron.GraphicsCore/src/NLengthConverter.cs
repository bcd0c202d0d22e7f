using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// Turns lengths into device pixels at the device resolution.
	/// </summary>
	public class NLengthConverter
	{
		public NLengthConverter(float dpi)
		{
			m_Converter = new NMeasurementUnitConverter(dpi, dpi);
		}

		public float ConvertNLengthToPixels(NLength length)
		{
			return m_Converter.ConvertX(length.MeasurementUnit, NGraphicsUnit.Pixel, length.Value);
		}

		internal NMeasurementUnitConverter m_Converter;
	}
}
