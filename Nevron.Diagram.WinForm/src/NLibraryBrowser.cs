using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.Diagram.WinForm
{
	/// <summary>
	/// Shows shape libraries: a caption bar per library, and below them the shapes of the
	/// expanded (active) library in a list drawn in the ViewStyle. The list is the browser's
	/// first child control, the libraries follow in the order they were added.
	/// </summary>
	public class NLibraryBrowser : UserControl
	{
		public NLibraryBrowser()
		{
			m_ItemsView = new ListView();
			m_ItemsView.Dock = DockStyle.Fill;
			m_ItemsView.MultiSelect = false;
			m_ItemsView.HideSelection = false;
			m_ItemsView.Columns.Add("Name", 100);
			m_ItemsView.Columns.Add("Size", 80);
			Controls.Add(m_ItemsView);
			m_ViewStyle = LibraryViewStyle.IconsAndNames;
			UpdateItems();
		}

		public LibraryViewStyle ViewStyle
		{
			get { return m_ViewStyle; }
			set
			{
				if(m_ViewStyle == value)
					return;
				m_ViewStyle = value;
				UpdateItems();
			}
		}
		/// <summary>
		/// The library whose shapes the list shows (null: none).
		/// </summary>
		public NLibraryGroup ExpandedGroup
		{
			get { return m_ExpandedGroup; }
			set
			{
				NLibraryGroup old = m_ExpandedGroup;
				m_ExpandedGroup = value;
				if(old != null)
					old.Invalidate();
				if(value != null)
					value.Invalidate();
				UpdateItems();
			}
		}
		/// <summary>
		/// The library the context menu was last opened for, while that menu is open.
		/// </summary>
		public NLibraryGroup ContextMenuGroup
		{
			get { return m_ContextMenuGroup; }
		}

		public NLibraryGroup NewEmptyLibraryGroup(string caption)
		{
			return AddGroup(new NLibraryGroup(caption, new NDrawingDocument()));
		}
		/// <summary>
		/// Asks for a library file and opens it as the active library (null when cancelled).
		/// </summary>
		public NLibraryGroup OpenLibraryGroup()
		{
			using(OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = FileFilter;
				if(dialog.ShowDialog(this) != DialogResult.OK)
					return null;
				return OpenLibraryGroup(dialog.FileName);
			}
		}
		public NLibraryGroup OpenLibraryGroup(string fileName)
		{
			NLibraryGroup group = AddGroup(NLibraryGroup.Open(fileName));
			group.Active = true;
			return group;
		}
		/// <summary>
		/// Removes the library; when it was the expanded one, the last library added
		/// of those left expands.
		/// </summary>
		public void CloseLibraryGroup(NLibraryGroup group)
		{
			if(group == null || group.m_Browser != this)
				return;
			Controls.Remove(group);
			group.m_Browser = null;
			if(m_ContextMenuGroup == group)
				m_ContextMenuGroup = null;
			if(m_ExpandedGroup == group)
				this.ExpandedGroup = Controls.Count > 1 ? (NLibraryGroup)Controls[1] : null;
			group.Dispose();
		}

		/// <summary>
		/// Fills the list with the expanded library's shapes, in the view style.
		/// </summary>
		internal void UpdateItems()
		{
			int size = m_ViewStyle == LibraryViewStyle.List ? 16 : m_ViewStyle == LibraryViewStyle.Thumbnails ? 64 : 32;
			ImageList images = new ImageList();
			images.ColorDepth = ColorDepth.Depth32Bit;
			images.ImageSize = new Size(size, size);
			m_ItemsView.BeginUpdate();
			m_ItemsView.Items.Clear();
			if(m_ExpandedGroup != null)
			{
				foreach(NShape shape in m_ExpandedGroup.m_Document.ActiveLayer.Children(null))
				{
					images.Images.Add(NShapePainter.CreateThumbnail(shape, size));
					string name = NShapePainter.GetText(shape);
					if(name == null)
						name = shape.GetType().Name;
					ListViewItem item = new ListViewItem(m_ViewStyle == LibraryViewStyle.IconsOnly ? string.Empty : name, images.Images.Count - 1);
					item.ToolTipText = name;
					item.Tag = shape;
					item.SubItems.Add(string.Format("{0} x {1}", shape.Bounds.Width, shape.Bounds.Height));
					m_ItemsView.Items.Add(item);
				}
			}
			ImageList old = m_ItemsView.LargeImageList;
			m_ItemsView.LargeImageList = images;
			m_ItemsView.SmallImageList = images;
			m_ItemsView.View = m_ViewStyle == LibraryViewStyle.IconsAndDetails ? View.Details : m_ViewStyle == LibraryViewStyle.List ? View.List : View.LargeIcon;
			m_ItemsView.EndUpdate();
			if(old != null)
				old.Dispose();
		}
		/// <summary>
		/// Shows the context menu for the library; the library is the ContextMenuGroup until
		/// the command the menu runs has run.
		/// </summary>
		internal void ShowContextMenu(NLibraryGroup group, Point location)
		{
			ContextMenuStrip menu = this.ContextMenuStrip;
			if(menu == null)
				return;
			m_ContextMenuGroup = group;
			ToolStripDropDownClosedEventHandler closed = null;
			closed = delegate
			{
				menu.Closed -= closed;
				BeginInvoke(new MethodInvoker(delegate { m_ContextMenuGroup = null; }));
			};
			menu.Closed += closed;
			menu.Show(group, location);
		}
		private NLibraryGroup AddGroup(NLibraryGroup group)
		{
			group.m_Browser = this;
			Controls.Add(group);
			// docking goes from the last control to the first: the list (first) fills what the
			// caption bars leave, and a new library's bar comes below the others
			Controls.SetChildIndex(group, 1);
			return group;
		}

		internal const string FileFilter = "Shape libraries (*.library)|*.library|All files (*.*)|*.*";
		internal ListView m_ItemsView;
		internal LibraryViewStyle m_ViewStyle;
		internal NLibraryGroup m_ExpandedGroup;
		internal NLibraryGroup m_ContextMenuGroup;
	}
}
