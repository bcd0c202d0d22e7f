using System;

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// The image filters applied to a painted object; no filter is defined yet.
	/// </summary>
	[Serializable]
	public class NImageFiltersStyle
	{
	}
}
