namespace Nevron.Diagram.WebForm
{
	/// <summary>
	/// Whether a web view keeps its document in the page's control state across postbacks.
	/// </summary>
	public class NControlStateSettings
	{
		public bool PersistControlState
		{
			get { return m_PersistControlState; }
			set { m_PersistControlState = value; }
		}

		internal bool m_PersistControlState;
	}
}
