using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// A popup menu that shows one item per command of m_Commands (text, enabled state) and reports the
// clicked command to OnCommandClick.
internal class PopupMenuBase : ToolStripDropDownMenu
{
	internal struct Options
	{
		// Whether the menu keeps a margin for item images.
		internal bool ShowImageMargin;
	}

	internal NCommandCollection m_Commands = new NCommandCollection();
	internal Options m_Options = new Options { ShowImageMargin = true };
	// The owner the menu is shown for.
	[NonSerialized]
	internal object m_Owner;

	internal void ApplyPalette(NPalette palette)
	{
		BackColor = palette.Control;
		ForeColor = palette.ControlText;
	}

	protected override void OnOpening(CancelEventArgs e)
	{
		Items.Clear();
		ShowImageMargin = m_Options.ShowImageMargin;
		if (m_Owner is Control owner)
			RightToLeft = owner.RightToLeft;
		for (int i = 0; i < m_Commands.Count; i++)
		{
			NCommand command = m_Commands[i];
			ToolStripMenuItem item = new ToolStripMenuItem(command.Properties.Text) { Enabled = command.m_Enabled, ToolTipText = command.Properties.TooltipText };
			item.Click += delegate { OnCommandClick(new CommandEventArgs(command)); };
			Items.Add(item);
		}
		base.OnOpening(e);
	}

	protected internal virtual void OnCommandClick(CommandEventArgs args)
	{
	}
}
