using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

public class NComboBox : ComboBox
{
	// Lists the names of the enum's members in declaration order. The selection is not set, so
	// handlers wired before the call see no SelectedIndexChanged.
	public void FillFromEnum(Type enumType)
	{
		Items.Clear();
		Items.AddRange(Enum.GetNames(enumType));
	}
}
