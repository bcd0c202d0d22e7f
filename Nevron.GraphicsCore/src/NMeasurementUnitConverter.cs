using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// Converts values between graphics units at a given resolution (dpiX for horizontal values,
	/// dpiY for vertical ones). A relative unit has no parent here, so values to or from one pass
	/// unchanged.
	/// </summary>
	public class NMeasurementUnitConverter
	{
		public NMeasurementUnitConverter(float dpiX, float dpiY)
		{
			m_DpiX = dpiX;
			m_DpiY = dpiY;
		}

		public float ConvertX(NMeasurementUnit from, NMeasurementUnit to, float value)
		{
			return Convert(from, to, value, m_DpiX);
		}

		public float ConvertY(NMeasurementUnit from, NMeasurementUnit to, float value)
		{
			return Convert(from, to, value, m_DpiY);
		}

		public NPointF ConvertPoint(NMeasurementUnit from, NMeasurementUnit to, NPointF point)
		{
			return new NPointF(ConvertX(from, to, point.X), ConvertY(from, to, point.Y));
		}

		static float Convert(NMeasurementUnit from, NMeasurementUnit to, float value, float dpi)
		{
			NGraphicsUnit f = from as NGraphicsUnit;
			NGraphicsUnit t = to as NGraphicsUnit;
			if (f == null || t == null || f.Equals(t))
				return value;

			return value / f.GetUnitsPerInch(dpi) * t.GetUnitsPerInch(dpi);
		}

		internal float m_DpiX;
		internal float m_DpiY;
	}
}
