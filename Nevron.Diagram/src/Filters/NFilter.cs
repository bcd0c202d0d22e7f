using System;
using Nevron.Utility;

namespace Nevron.Diagram.Filters
{
	/// <summary>
	/// Base of the diagram's node filters.
	/// </summary>
	[Serializable]
	public abstract class NFilter : INFilter
	{
		public abstract bool Filter(object obj);
	}
}
