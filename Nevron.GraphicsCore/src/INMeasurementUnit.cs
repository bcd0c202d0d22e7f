/*
 * Implemented by objects whose NMeasurementUnit can be read and set.
 */
namespace Nevron.GraphicsCore
{
	public interface INMeasurementUnit
	{
		NMeasurementUnit MeasurementUnit { get; set; }
	}
}
