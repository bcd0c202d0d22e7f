using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

public static class NUIManager
{
	internal static NPalette m_Palette = new NPalette();

	public static NPalette Palette
	{
		get { return m_Palette; }
		set { m_Palette = value ?? new NPalette(); }
	}

	// Gives the control and its children the palette's colours: edit and list controls take the
	// window colours, the others the control colours. Composite controls keep their own parts.
	public static void ApplyPalette(Control control)
	{
		NPalette palette = m_Palette;
		bool window = control is TextBoxBase || control is ListBox || control is ComboBox || control is UpDownBase || control is TreeView || control is ListView;
		control.BackColor = window ? palette.Window : palette.Control;
		control.ForeColor = window ? palette.WindowText : palette.ControlText;
		if (window || control is PropertyGrid)
			return;
		foreach (Control child in control.Controls)
			ApplyPalette(child);
	}

	internal static Control GetActiveControl()
	{
		return Form.ActiveForm;
	}
}
