using System;
using System.Collections;
using System.Drawing;

namespace Nevron.UI
{
	/// <summary>
	/// Cached renderings of elements, dropped when the element goes away.
	/// </summary>
	public sealed class NBitmapCacheManager
	{
		public static readonly NBitmapCacheManager Instance = new NBitmapCacheManager();

		readonly Hashtable m_Entries = new Hashtable();

		private NBitmapCacheManager()
		{
		}

		/// <summary>
		/// Disposes and forgets the cached bitmaps of the element.
		/// </summary>
		public void ClearAllEntries(NUIElement element)
		{
			ArrayList bitmaps = m_Entries[element] as ArrayList;
			if (bitmaps == null)
				return;

			m_Entries.Remove(element);
			foreach (Bitmap bitmap in bitmaps)
				bitmap.Dispose();
		}
	}
}
