using System;

namespace Nevron.UI
{
	/// <summary>
	/// A command for buttons that can stay checked: with AutoCheck a click on one of its items
	/// toggles Checked.
	/// </summary>
	public class NButtonCommand : NCommand
	{
		internal bool m_bChecked;
		internal bool m_bAutoCheck;

		public NButtonCommand()
		{
		}

		public bool Checked
		{
			get { return m_bChecked; }
			set { m_bChecked = value; }
		}

		public bool AutoCheck
		{
			get { return m_bAutoCheck; }
			set { m_bAutoCheck = value; }
		}

		/// <summary>
		/// An item bound to this command was clicked: toggles Checked under AutoCheck and executes.
		/// </summary>
		public virtual void OnItemClick(NToolItem item, EventArgs e)
		{
			if (m_bAutoCheck)
				m_bChecked = !m_bChecked;
			Execute(item);
		}
	}
}
