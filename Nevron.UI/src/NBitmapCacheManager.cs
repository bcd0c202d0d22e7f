using System;

namespace Nevron.UI
{
	/// <summary>
	/// Cached renderings of elements, dropped when the element goes away.
	/// </summary>
	public sealed class NBitmapCacheManager
	{
		public static readonly NBitmapCacheManager Instance = new NBitmapCacheManager();

		private NBitmapCacheManager()
		{
		}

		/// <summary>
		/// Drops the cached bitmaps of the element. No file caches element bitmaps here, so there is
		/// nothing to drop.
		/// </summary>
		public void ClearAllEntries(NUIElement element)
		{
		}
	}
}
