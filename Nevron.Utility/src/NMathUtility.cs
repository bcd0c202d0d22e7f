using System;

namespace Nevron.Utility
{
	/// <summary>
	/// Numeric helpers.
	/// </summary>
	public sealed class NMathUtility
	{
		private NMathUtility() { }

		/// <summary>
		/// Rounds to the nearest whole number, halves upwards (2.5 gives 3, -2.5 gives -2).
		/// </summary>
		public static float Round(float value)
		{
			return (float)Math.Floor(value + 0.5f);
		}
	}
}
