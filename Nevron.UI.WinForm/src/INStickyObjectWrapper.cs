/*
 * Contract for an object wrapped together with its bounds and sticky options.
 */
using System.Drawing;

namespace Nevron.UI.WinForm
{
	public interface INStickyObjectWrapper
	{
		Rectangle Bounds { get; }
		NStickyOptions StickyOptions { get; set; }
		bool Wrap(Rectangle bounds, object instance);

		object Instance { get; }
	}
}
