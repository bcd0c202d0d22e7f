using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// A unit lengths are measured in: an absolute graphics unit (NGraphicsUnit) or a unit relative
	/// to a parent length (NRelativeUnit). Units are equal when they are of one kind and name.
	/// </summary>
	[Serializable]
	public abstract class NMeasurementUnit
	{
		protected NMeasurementUnit(string name)
		{
			m_Name = name;
		}

		public override bool Equals(object obj)
		{
			NMeasurementUnit unit = obj as NMeasurementUnit;
			return unit != null && unit.GetType() == GetType() && unit.m_Name == m_Name;
		}

		public override int GetHashCode()
		{
			return m_Name.GetHashCode();
		}

		internal string m_Name;
	}
}
