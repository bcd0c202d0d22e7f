/*
 * A filter that accepts every object it is given.
 */
using System;

namespace Nevron.Utility
{
	[Serializable]
	public class NTrueFilter : INFilter
	{
		public bool Filter(object obj)
		{
			return true;
		}
	}
}
