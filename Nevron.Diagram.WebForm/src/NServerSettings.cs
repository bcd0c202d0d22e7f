namespace Nevron.Diagram.WebForm
{
	/// <summary>
	/// The server side settings of a web view: what it sends to the browser and what it keeps
	/// across postbacks.
	/// </summary>
	public class NServerSettings
	{
		public NBrowserResponseSettings BrowserResponseSettings
		{
			get { return m_BrowserResponseSettings; }
		}
		public NControlStateSettings ControlStateSettings
		{
			get { return m_ControlStateSettings; }
		}

		internal NBrowserResponseSettings m_BrowserResponseSettings = new NBrowserResponseSettings();
		internal NControlStateSettings m_ControlStateSettings = new NControlStateSettings();
	}
}
