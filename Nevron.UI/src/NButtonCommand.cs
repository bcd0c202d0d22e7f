using System;

namespace Nevron.UI
{
	/// <summary>
	/// A command for buttons that can stay checked: with AutoCheck a click on one of its items
	/// toggles Checked (through the item).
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
		/// An item bound to this command was clicked: executes with the item as parameter. (The
		/// item itself toggles Checked under AutoCheck before its click.)
		/// </summary>
		public virtual void OnItemClick(NToolItem item, EventArgs e)
		{
			Execute(item);
		}
	}
}
