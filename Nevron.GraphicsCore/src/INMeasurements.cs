namespace Nevron.GraphicsCore
{
	/// <summary>
	/// An object holding lengths that converts them when its measurement unit changes.
	/// </summary>
	public interface INMeasurements
	{
		void ConvertMeasurementUnit(NMeasurementUnitConverter converter, NMeasurementUnit from, NMeasurementUnit to);
	}
}
