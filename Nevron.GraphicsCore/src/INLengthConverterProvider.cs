/*
 * Exposes an NLengthConverter, read only.
 */
namespace Nevron.GraphicsCore
{
	public interface INLengthConverterProvider
	{
		NLengthConverter LengthConverter { get; }
	}
}
