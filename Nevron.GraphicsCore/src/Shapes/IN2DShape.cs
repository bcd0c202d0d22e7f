/*
 * A shape that paints itself into a given NRectangleF on the passed device.
 */
namespace Nevron.GraphicsCore.Shapes
{
	public interface IN2DShape
	{
		void Paint(l11lIlIIll device, NRectangleF rect);
	}
}
