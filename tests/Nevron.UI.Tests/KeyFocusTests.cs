using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Xunit;

namespace Nevron.UI.Tests
{
	// A track bar in an element panel on an NUIElementHost, next to a button on a shown form. Keys
	// go as WM_KEYDOWN messages the way the message loop takes them: the focused control's
	// PreProcessControlMessage first (where Tab and the arrows move the focus), then, unless that
	// processed the key, the host's window procedure.
	public class KeyFocusTests : IDisposable
	{
		class Panel : NUIElementContainer { }

		readonly Form m_Form = new Form();
		readonly HostTests.TestHost m_Host = new HostTests.TestHost();
		readonly Button m_Button = new Button();
		readonly NTrackBarElement m_Bar = new NTrackBarElement();

		public KeyFocusTests()
		{
			Panel panel = new Panel();
			panel.AddChild(m_Bar);
			m_Host.Bounds = new Rectangle(10, 10, 200, 40);
			m_Button.Bounds = new Rectangle(10, 60, 80, 24);
			m_Form.Controls.Add(m_Host);
			m_Form.Controls.Add(m_Button);
			m_Host.Element = panel;
			m_Bar.Bounds = new Rectangle(0, 0, 200, 40);
			m_Form.Show();
			Application.DoEvents();
			Assert.True(m_Bar.Focus());
		}

		public void Dispose()
		{
			m_Form.Dispose();
		}

		void Press(Keys keys)
		{
			Control focused = m_Form.ActiveControl;
			Message m = Message.Create(focused.Handle, 0x100, (IntPtr)(int)keys, IntPtr.Zero);
			if (focused.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed && focused == m_Host)
				m_Host.Send(ref m);
			Application.DoEvents();
		}

		[Fact]
		public void ArrowsMoveTheFocusedTrackBarBySmallChange()
		{
			Press(Keys.Right);
			Press(Keys.Right);
			Press(Keys.Left);
			Assert.Equal(1, m_Bar.Value);
			Assert.True(m_Host.Focused);
		}

		[Fact]
		public void ShiftTabGivesTheFocusBackToTheTrackBar()
		{
			Press(Keys.Tab);
			Assert.True(m_Button.Focused);
			Press(Keys.Shift | Keys.Tab);
			Assert.True(m_Bar.IsFocused);
			Press(Keys.PageDown);
			Assert.Equal(m_Bar.LargeChange, m_Bar.Value);
		}
	}
}
