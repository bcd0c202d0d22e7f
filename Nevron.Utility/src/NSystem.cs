namespace Nevron.Utility
{
	public sealed class NSystem
	{
		private NSystem()
		{
		}

		/// <summary>
		/// Equals that accepts nulls: two nulls are equal, null and non-null are not.
		/// </summary>
		public static bool SafeEquals(object a, object b)
		{
			if (a == null)
				return b == null;

			return a.Equals(b);
		}
	}
}
