using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Nevron.Diagram.WinForm
{
	/// <summary>
	/// A library of a library browser: a caption bar over the browser's item list, and the
	/// library's shapes, kept in a drawing document that is saved to and opened from a file.
	/// A click on the bar makes the library the active (expanded) one; a right click opens the
	/// browser's context menu for it.
	/// </summary>
	public class NLibraryGroup : Control
	{
		internal NLibraryGroup(string caption, NDrawingDocument document)
		{
			Text = caption;
			m_Document = document;
			Dock = DockStyle.Top;
			Height = Font.Height + 8;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Whether this is the expanded library of its browser; setting it expands it.
		/// </summary>
		public bool Active
		{
			get { return m_Browser != null && m_Browser.m_ExpandedGroup == this; }
			set
			{
				if(m_Browser == null || value == this.Active)
					return;
				m_Browser.ExpandedGroup = value ? this : null;
			}
		}
		/// <summary>
		/// Adds a shape to the library.
		/// </summary>
		public void AddShape(NShape shape)
		{
			m_Document.ActiveLayer.AddChild(shape);
			if(this.Active)
				m_Browser.UpdateItems();
		}
		/// <summary>
		/// Saves the library to its file; a library without one asks for it first. False when
		/// the user cancels.
		/// </summary>
		public bool SaveLibrary()
		{
			if(m_FileName.Length == 0)
			{
				using(SaveFileDialog dialog = new SaveFileDialog())
				{
					dialog.Filter = NLibraryBrowser.FileFilter;
					dialog.FileName = Text;
					if(dialog.ShowDialog(this) != DialogResult.OK)
						return false;
					m_FileName = dialog.FileName;
				}
			}
			using(FileStream stream = File.Create(m_FileName))
				new BinaryFormatter().Serialize(stream, m_Document);
			return true;
		}
		/// <summary>
		/// Opens a library saved by SaveLibrary; its caption is the file's name.
		/// </summary>
		internal static NLibraryGroup Open(string fileName)
		{
			NDrawingDocument document;
			using(FileStream stream = File.OpenRead(fileName))
				document = (NDrawingDocument)new BinaryFormatter().Deserialize(stream);
			document.CreateNonSerializedObjects();
			NLibraryGroup group = new NLibraryGroup(Path.GetFileNameWithoutExtension(fileName), document);
			group.m_FileName = fileName;
			return group;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			ControlPaint.DrawButton(e.Graphics, r, ButtonState.Normal);
			using(Font font = new Font(Font, this.Active ? FontStyle.Bold : FontStyle.Regular))
				TextRenderer.DrawText(e.Graphics, Text, font, r, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(m_Browser == null)
				return;
			if(e.Button == MouseButtons.Left)
				this.Active = true;
			else if(e.Button == MouseButtons.Right)
				m_Browser.ShowContextMenu(this, e.Location);
		}

		internal NLibraryBrowser m_Browser;
		internal NDrawingDocument m_Document;
		internal string m_FileName = string.Empty;
	}
}
