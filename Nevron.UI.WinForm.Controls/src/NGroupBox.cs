/*
 * A GroupBox with an added ImageIndex that defaults to -1.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

public class NGroupBox : GroupBox
{
	[DefaultValue(-1)]
	public int ImageIndex { get; set; } = -1;
}
