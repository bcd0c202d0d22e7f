using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// A unit measured against a parent length; ParentPercentage counts hundredths of it.
	/// </summary>
	[Serializable]
	public class NRelativeUnit : NMeasurementUnit
	{
		protected NRelativeUnit(string name, float partsOfParent) : base(name)
		{
			m_PartsOfParent = partsOfParent;
		}

		public float ToParentFraction(float value)
		{
			return value / m_PartsOfParent;
		}

		internal float m_PartsOfParent;

		public static readonly NRelativeUnit ParentPercentage = new NRelativeUnit("ParentPercentage", 100);
	}
}
