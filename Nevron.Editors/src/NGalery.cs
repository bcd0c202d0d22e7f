/*
 * Keeps a list of gallery items that is stored under HKEY_LOCAL_MACHINE, in
 * Software\Nevron\Gallery followed by the gallery name. The constructor loads the list at once.
 * ReadFromRegistry creates each item through the virtual CreateNewGalleryItem and lets the item
 * parse its own stored string. WriteToRegistry replaces all stored values with one string per
 * item, taken from Write. NGalleryItem's Read and Write round-trip only the alias.
 */
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;

using Nevron.UI.WinForm.Controls;
using Nevron.Utility;

namespace Nevron.Editors
{
	#region NGalleryItemArrayList
	internal class NGalleryItemArrayList : ArrayList
	{
		#region Fields
		protected string m_sGalleryName;
		#endregion
		
		#region Constructor
		public NGalleryItemArrayList(string sGalleryName)
		{
			m_sGalleryName = sGalleryName;

			// This runs inside the base constructor, so an override of CreateNewGalleryItem
			// executes before a derived class's own constructor body.
			ReadFromRegistry();
		}
		#endregion

		#region Public Methods
		public void ReadFromRegistry()
		{
			RegistryKey key = null;

			try
			{
				key = GetGalleryRegistryKey(false);

				if (key != null)
				{
					NGalleryItem galleryItem;
					string[] valueNames = key.GetValueNames();

					// The list is cleared only when the key exists; a missing key leaves the list
					// as it was.
					this.Clear();

					for (int i = 0; i < valueNames.GetLength(0); i++)
					{
						galleryItem = CreateNewGalleryItem();

						// Entries whose Read returns false are dropped. Value names are ignored
						// here; only the stored strings matter.
						if (galleryItem.Read((string)key.GetValue(valueNames[i])))
							this.Add(galleryItem);
					}
				}
			}
			finally
			{
				if (key != null)
					key.Close();
			}
		}
		public void WriteToRegistry()
		{
			RegistryKey key = null;

			NGalleryItem galleryItem;

			StringBuilder builder = new StringBuilder();

			try
			{
				key = GetGalleryRegistryKey(true);

				// Old values are removed first so a shorter list leaves nothing behind; going from
				// five items to three removes Item3 and Item4.
				string[] names = key.GetValueNames();
				for (int i = 0; i < names.GetLength(0); i++)
					key.DeleteValue(names[i]);

				for (int i = 0; i < this.Count; i++)
				{
					galleryItem = (NGalleryItem)this[i];

					builder.Append("Item");
					// Value names follow list position, so the first item is stored as Item0 and
					// the third as Item2.
					builder.AppendFormat("{0}", i);

					key.SetValue(builder.ToString(), galleryItem.Write());

					builder.Remove(0, builder.Length);
				}
			}
			finally
			{
				if (key != null)
					key.Close();
			}
		}
		public NGalleryItem FindItemByAlias(string alias)
		{
			for (int i = 0; i < this.Count; i++)
			{
				NGalleryItem item = (NGalleryItem)this[i];

				// String equality is case-sensitive. When aliases repeat, the first item wins, and
				// null is returned when none matches.
				if (item.Alias == alias)
					return item;
			}

			return null;
		}
		#endregion
		
		#region Protected Methods
		protected RegistryKey GetGalleryRegistryKey(bool bWriteable)
		{
			// Writing creates the key if missing and opens it writable, which under LocalMachine may
			// need administrator rights; reading opens it read-only and gets null if it is missing.
			if (bWriteable)
				return Registry.LocalMachine.CreateSubKey("Software\\Nevron\\Gallery\\" + m_sGalleryName);
			return Registry.LocalMachine.OpenSubKey("Software\\Nevron\\Gallery\\" + m_sGalleryName);
		}
		protected virtual NGalleryItem CreateNewGalleryItem()
		{
			return null;
		}
		#endregion
	}
	#endregion

	#region NGalleryItem
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class NGalleryItem
	{
		#region Fields
		protected string m_sAlias;
		#endregion
		
		#region Constructor
		public NGalleryItem()
		{}
		public NGalleryItem(string sAlias)
		{
			m_sAlias = sAlias;
		}
		#endregion
		
		#region Public Properties
		public string Alias
		{
			get
			{
				return m_sAlias;
			}
			set
			{
				m_sAlias = value;
			}
		}
		#endregion
		
		#region Internal Methods
		internal virtual string Write()
		{
			return m_sAlias;
		}
		internal virtual bool Read(string line)
		{
			m_sAlias = line;

			return true;
		}
		#endregion
	}
	#endregion
}
