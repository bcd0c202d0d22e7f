using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls;

public delegate void ScrollBarEventHandler(object sender, ScrollBarEventArgs e);

public class ScrollBarEventArgs : EventArgs
{
}

// A horizontal scroll bar control: hosts Nevron.UI's NHScrollBarElement, which does the arrows, paging,
// thumb dragging and clamping, and raises ValueChanged when the element's value changes.
public class NHScrollBar : NUIElementHost
{
	internal NHScrollBarElement m_ScrollBar;
	static readonly object s_ValueChanged = new object();

	public NHScrollBar()
	{
		m_ScrollBar = new NHScrollBarElement();
		m_ScrollBar.ValueChanged += OnElementValueChanged;
		Element = m_ScrollBar;
		Maximum = 100;
	}

	[DefaultValue(0)]
	public int Minimum
	{
		get { return m_ScrollBar.Minimum; }
		set { m_ScrollBar.Minimum = value; }
	}

	// As in a WinForms scroll bar, the user reaches Maximum - LargeChange + 1; the element stops at
	// its own Maximum - LargeChange, so it is given Maximum + 1.
	[DefaultValue(100)]
	public int Maximum
	{
		get { return m_ScrollBar.Maximum - 1; }
		set { m_ScrollBar.Maximum = value + 1; }
	}

	[DefaultValue(0)]
	public int Value
	{
		get { return m_ScrollBar.Value; }
		set { m_ScrollBar.Value = value; }
	}

	[DefaultValue(10)]
	public int LargeChange
	{
		get { return m_ScrollBar.LargeChange; }
		set { m_ScrollBar.LargeChange = value; }
	}

	public event ScrollBarEventHandler ValueChanged
	{
		add { Events.AddHandler(s_ValueChanged, value); }
		remove { Events.RemoveHandler(s_ValueChanged, value); }
	}

	protected override Size DefaultSize => new Size(80, SystemInformation.HorizontalScrollBarHeight);

	protected virtual void OnValueChanged(ScrollBarEventArgs e)
	{
		(Events[s_ValueChanged] as ScrollBarEventHandler)?.Invoke(this, e);
	}

	void OnElementValueChanged(object sender, EventArgs e)
	{
		OnValueChanged(new ScrollBarEventArgs());
	}
}
