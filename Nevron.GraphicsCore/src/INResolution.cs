/*
 * Implemented by objects with a readable and settable float Resolution.
 */
namespace Nevron.GraphicsCore
{
	public interface INResolution
	{
		float Resolution { get; set; }
	}
}
