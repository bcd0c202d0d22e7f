/*
 * Items are owner drawn at a fixed height, so OnDrawItem paints every row; setting ImageList sizes
 * the rows to the images.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// A list box that draws each item with its image (NListBoxItem.ImageIndex into ImageList) in an
// image column, on the left or, with ColumnOnLeft false, on the right.
public class NListBox : ListBox
{
	internal ImageList m_ImageList;

	public NListBox()
	{
		DrawMode = DrawMode.OwnerDrawFixed;
	}

	[DefaultValue(null)]
	public ImageList ImageList
	{
		get { return m_ImageList; }
		set
		{
			m_ImageList = value;
			if (value != null)
				ItemHeight = value.ImageSize.Height + 2;
			Invalidate();
		}
	}

	[DefaultValue(true)]
	public bool ColumnOnLeft { get; set; } = true;

	protected override void OnDrawItem(DrawItemEventArgs e)
	{
		e.DrawBackground();
		// An out-of-range index gets only its background.
		if (e.Index < 0 || e.Index >= Items.Count)
			return;
		object item = Items[e.Index];
		Rectangle text = e.Bounds;
		if (m_ImageList != null)
		{
			Size size = m_ImageList.ImageSize;
			int column = size.Width + 4;
			// The column is the image width plus 4, with the image placed 2 pixels in and centred
			// vertically. A 16-pixel image in an 18-pixel row sits 1 pixel below the top.
			Rectangle image = new Rectangle(ColumnOnLeft ? text.Left + 2 : text.Right - column + 2, text.Top + (text.Height - size.Height) / 2, size.Width, size.Height);
			int index = (item as NListBoxItem)?.ImageIndex ?? -1;
			// An item without a valid image index leaves its column blank but still reserved.
			if (index >= 0 && index < m_ImageList.Images.Count)
				e.Graphics.DrawImage(m_ImageList.Images[index], image);
			text.Width -= column;
			if (ColumnOnLeft)
				text.X += column;
		}
		TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, text, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
		e.DrawFocusRectangle();
	}
}
