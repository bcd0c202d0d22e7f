/*
 * Shadow kinds: None or Solid.
 */
namespace Nevron.GraphicsCore
{
	public enum ShadowType
	{
		None,
		Solid
	}
}
