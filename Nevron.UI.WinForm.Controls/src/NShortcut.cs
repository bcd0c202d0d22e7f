using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// A keyboard shortcut given to a command.
public class NShortcut
{
	public NShortcut(Keys keys)
	{
		Keys = keys;
	}

	public Keys Keys { get; }
}
