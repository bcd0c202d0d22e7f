using System.ComponentModel;

namespace Nevron.Diagram.WinForm.Components
{
	/// <summary>
	/// A page of the options dialog: its settings are shown in the property grid; Update(false)
	/// loads them from what they configure, Update(true) stores them back.
	/// </summary>
	public abstract class NOptionsCategory
	{
		[Browsable(false)]
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		public abstract void Update(bool store);

		internal string m_Name;
	}
}
