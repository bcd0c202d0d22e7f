using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// A popup menu that shows one item per command of l11I1Ill1 (text, enabled state) and reports the
// clicked command to OnCommandClick.
internal class PopupMenuBase : ToolStripDropDownMenu
{
	internal struct Options
	{
		// Whether the menu keeps a margin for item images.
		internal bool l1lIIIIl11;
	}

	internal NCommandCollection l11I1Ill1 = new NCommandCollection();
	internal Options l1I1IlIl1 = new Options { l1lIIIIl11 = true };
	// The owner the menu is shown for.
	[NonSerialized]
	internal object l1l1II11l;

	internal void ApplyPalette(NPalette palette)
	{
		BackColor = palette.Control;
		ForeColor = palette.ControlText;
	}

	protected override void OnOpening(CancelEventArgs e)
	{
		Items.Clear();
		ShowImageMargin = l1I1IlIl1.l1lIIIIl11;
		if (l1l1II11l is Control owner)
			RightToLeft = owner.RightToLeft;
		for (int i = 0; i < l11I1Ill1.Count; i++)
		{
			NCommand command = l11I1Ill1[i];
			ToolStripMenuItem item = new ToolStripMenuItem(command.Properties.Text) { Enabled = command.l1l1lI1lII, ToolTipText = command.Properties.TooltipText };
			item.Click += delegate { OnCommandClick(new CommandEventArgs(command)); };
			Items.Add(item);
		}
		base.OnOpening(e);
	}

	protected internal virtual void OnCommandClick(CommandEventArgs args)
	{
	}
}
