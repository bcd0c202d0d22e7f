/*
 * A float value paired with its NMeasurementUnit; the one-argument constructor uses
 * NGraphicsUnit.Pixel.
 */
using System;

namespace Nevron.GraphicsCore
{
	[Serializable]
	public struct NLength
	{
		public NLength(float value) : this(value, NGraphicsUnit.Pixel)
		{
		}

		public NLength(float value, NMeasurementUnit unit)
		{
			Value = value;
			MeasurementUnit = unit;
		}

		public float Value;
		public NMeasurementUnit MeasurementUnit;
	}
}
