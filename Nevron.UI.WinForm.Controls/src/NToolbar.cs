using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

// A toolbar control: hosts an NToolItemContainer with one button item per command in Commands.
// Each button shows the command's image from ImageList, its tooltip and its enabled state; a click
// on an enabled button raises CommandClick with the command.
public class NToolbar : NUIElementHost, INToolStrip
{
	internal class ToolbarElement : NToolItemContainer
	{
	}

	internal ToolbarElement m_Container;
	internal NCommandCollection m_Commands = new NCommandCollection();
	// The commands the current buttons were built from, in button order.
	internal NCommand[] m_Bound = new NCommand[0];
	internal ImageList m_ImageList;
	internal ToolTip m_ToolTip = new ToolTip();
	static readonly object s_CommandClick = new object();

	public NToolbar()
	{
		m_Container = new ToolbarElement();
		Element = m_Container;
		m_Commands.m_Changed = OnCommandsChanged;
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public NCommandCollection Commands => m_Commands;

	[DefaultValue(null)]
	public ImageList ImageList
	{
		get { return m_ImageList; }
		set
		{
			m_ImageList = value;
			m_Container.UpdateItems(true, true);
		}
	}

	// The size that fits the buttons; without buttons, as high as an image button (the image and
	// the 3 px item padding above and below), so a toolbar sized before its commands arrive fits.
	[Browsable(false)]
	public Size PrefferedSize
	{
		get
		{
			Size size = CalculatePreferredSize();
			return new Size(size.Width, Math.Max(size.Height, (m_ImageList != null ? m_ImageList.ImageSize.Height : 16) + 6));
		}
	}

	public event CommandEventHandler CommandClick
	{
		add { Events.AddHandler(s_CommandClick, value); }
		remove { Events.RemoveHandler(s_CommandClick, value); }
	}

	protected virtual void OnCommandClick(CommandEventArgs e)
	{
		(Events[s_CommandClick] as CommandEventHandler)?.Invoke(this, e);
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		string text = ((m_Container.ItemFromPoint(e.Location) as NUIElementBase)?.Tag as NCommand)?.Properties.TooltipText ?? string.Empty;
		if (m_ToolTip.GetToolTip(this) != text)
			m_ToolTip.SetToolTip(this, text);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			m_ToolTip.Dispose();
		base.Dispose(disposing);
	}

	void OnCommandsChanged(object sender, EventArgs e)
	{
		foreach (NCommand command in m_Bound)
			command.m_EnabledChanged -= OnCommandEnabledChanged;
		m_Container.SuspendLayout();
		while (m_Container.ChildrenCount(null) > 0)
			m_Container.RemoveChild(m_Container.GetChildAt(0));
		m_Bound = new NCommand[m_Commands.Count];
		for (int i = 0; i < m_Bound.Length; i++)
		{
			NCommand command = m_Bound[i] = m_Commands[i];
			command.m_EnabledChanged += OnCommandEnabledChanged;
			NButtonItem item = new NButtonItem();
			item.Tag = command;
			item.ItemStyle = ItemStyle.Image;
			item.ImageIndex = command.Properties.ImageIndex;
			item.Enabled = command.Enabled;
			item.Click += OnItemClick;
			m_Container.AddChild(item);
		}
		m_Container.ResumeLayout(true);
		Invalidate();
	}

	void OnCommandEnabledChanged(object sender, EventArgs e)
	{
		int index = Array.IndexOf(m_Bound, sender);
		if (index >= 0)
			((NInputElement)m_Container.GetChildAt(index)).Enabled = ((NCommand)sender).Enabled;
	}

	void OnItemClick(object sender, EventArgs e)
	{
		NCommand command = ((NUIElementBase)sender).Tag as NCommand;
		if (command != null && command.Enabled)
			OnCommandClick(new CommandEventArgs(command));
	}

	NPadding INToolStrip.GetItemPadding(NToolItem item)
	{
		return ((INToolItemContainer)m_Container).GetItemPadding(item);
	}

	void INToolStrip.UpdateItems(bool measure, bool invalidate)
	{
		m_Container.UpdateItems(measure, invalidate);
	}
}
