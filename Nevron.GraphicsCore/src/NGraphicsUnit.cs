using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// An absolute unit, defined by how many of it make an inch. A pixel has no fixed size: it makes
	/// as many per inch as the resolution (dpi) says.
	/// </summary>
	[Serializable]
	public class NGraphicsUnit : NMeasurementUnit
	{
		protected NGraphicsUnit(string name, float unitsPerInch) : base(name)
		{
			m_UnitsPerInch = unitsPerInch;
		}

		public float GetUnitsPerInch(float dpi)
		{
			return m_UnitsPerInch == 0 ? dpi : m_UnitsPerInch;
		}

		internal float m_UnitsPerInch;

		public static readonly NGraphicsUnit Pixel = new NGraphicsUnit("Pixel", 0);
		public static readonly NGraphicsUnit Point = new NGraphicsUnit("Point", 72);
		public static readonly NGraphicsUnit Inch = new NGraphicsUnit("Inch", 1);
		public static readonly NGraphicsUnit Millimeter = new NGraphicsUnit("Millimeter", 25.4f);
	}
}
