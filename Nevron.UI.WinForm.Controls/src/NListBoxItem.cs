/*
 * Entry for NListBox: ToString shows Text, and an ImageIndex of -1 draws no image.
 */
namespace Nevron.UI.WinForm.Controls;

public class NListBoxItem
{
	public string Text { get; set; } = string.Empty;
	public int ImageIndex { get; set; } = -1;
	public object Tag { get; set; }

	public override string ToString()
	{
		return Text;
	}
}
