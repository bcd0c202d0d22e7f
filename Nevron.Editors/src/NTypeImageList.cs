namespace Nevron.Editors
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using Nevron.UI;
	using Nevron.Utility;

	/// <summary>
	/// An image list holding the [NIcon] icons of types, each loaded once.
	/// </summary>
	public class NTypeImageList
	{
		public NTypeImageList()
		{
			m_ImageList = new ImageList();
			m_ImageList.ColorDepth = ColorDepth.Depth32Bit;
			m_ImageList.ImageSize = new Size(16, 16);
			m_Indices = new Hashtable();
		}

		public ImageList ImageList
		{
			get
			{
				return m_ImageList;
			}
		}

		/// <summary>
		/// Index of the type's icon in ImageList, or -1 when it has none.
		/// </summary>
		public int GetImageIndexForType(Type type)
		{
			// The icon is embedded in the assembly of the type that declares [NIcon]; subclasses in
			// other assemblies inherit it.
			Type declaring = type;
			while(declaring != null && !declaring.IsDefined(typeof(NIconAttribute), false))
				declaring = declaring.BaseType;
			if(declaring == null)
				return -1;

			string resource = ((NIconAttribute)declaring.GetCustomAttributes(typeof(NIconAttribute), false)[0]).Resource;
			string key = declaring.Assembly.FullName + "/" + resource;
			if(m_Indices.Contains(key))
				return (int)m_Indices[key];

			int index = -1;
			Icon icon = NResourceHelper.IconFromResource(declaring, resource, declaring.Namespace);
			if(icon != null)
			{
				m_ImageList.Images.Add(icon);
				index = m_ImageList.Images.Count - 1;
			}

			m_Indices[key] = index;
			return index;
		}

		ImageList m_ImageList;
		Hashtable m_Indices;
	}
}
