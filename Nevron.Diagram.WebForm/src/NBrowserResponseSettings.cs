namespace Nevron.Diagram.WebForm
{
	/// <summary>
	/// What a web view sends to the browser: with no DefaultResponse a plain image, with an
	/// image map response the image and its map.
	/// </summary>
	public class NBrowserResponseSettings
	{
		public NHtmlImageMapResponse DefaultResponse
		{
			get { return m_DefaultResponse; }
			set { m_DefaultResponse = value; }
		}

		internal NHtmlImageMapResponse m_DefaultResponse;
	}
}
