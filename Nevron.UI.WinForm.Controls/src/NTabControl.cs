using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

public class NTabControl : TabControl
{
	// Whether the tab control itself takes focus (its Selectable control style).
	[DefaultValue(true)]
	public bool Selectable
	{
		get { return GetStyle(ControlStyles.Selectable); }
		set { SetStyle(ControlStyles.Selectable, value); }
	}
}

public class NTabPage : TabPage
{
}
