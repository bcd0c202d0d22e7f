using System;
using System.ComponentModel;

namespace Nevron.UI.WinForm.Controls;

// A command of the toolbars and popup menus of this namespace (not Nevron.UI's element command): an id,
// text, image index and tooltip in Properties, and an enabled flag that its toolbar follows.
public class NCommand : Component
{
	internal NCommandProperties m_Properties = new NCommandProperties();
	internal NCommandState m_State = new NCommandState();
	internal bool m_Enabled = true;
	[NonSerialized]
	internal EventHandler m_EnabledChanged;

	public NCommand()
	{
	}

	internal NCommand(int id, string text)
	{
		m_Properties.m_Id = id;
		m_Properties.Text = text;
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public NCommandProperties Properties => m_Properties;

	public bool Enabled
	{
		get { return m_Enabled; }
		set
		{
			if (m_Enabled == value)
				return;
			m_Enabled = value;
			m_EnabledChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}

[TypeConverter(typeof(ExpandableObjectConverter))]
public class NCommandProperties
{
	// The command id; the system menu uses the WM_SYSCOMMAND values.
	internal int m_Id;

	public string Text { get; set; } = string.Empty;
	public int ImageIndex { get; set; } = -1;
	public string TooltipText { get; set; } = string.Empty;
}

internal class NCommandState
{
	internal CommandState m_State;
}

internal enum CommandState
{
	Default = 0,
}

public delegate void CommandEventHandler(object sender, CommandEventArgs e);

public class CommandEventArgs : EventArgs
{
	// Set by a handler that has handled the command, so no default action runs.
	internal bool m_Handled;
	internal NCommand m_Command;

	public CommandEventArgs(NCommand command)
	{
		m_Command = command;
	}

	public NCommand Command => m_Command;
}
